// Stand-in for the XLANG tracking types (Microsoft.XLANGs.RuntimeTypes). Tracking is a plain no-op
// here, so these only hold what the orchestrations give them.
using System;
using System.Collections;

namespace Microsoft.XLANGs.RuntimeTypes
{
    [Flags]
    public enum Operation
    {
        Start = 0x1,
        End = 0x2,
        Receive = 0x10,
        Send = 0x20,
        SendMessage = 0x40,
        Construct = 0x80,
        Call = 0x100,
    }

    public sealed class Location
    {
        public Location(int id, string shapeId, int level, bool isStart)
        {
        }
    }

    public sealed class EventData
    {
        public EventData(Operation operation)
        {
        }

        public ArrayList Messages { get; } = new ArrayList();

        public string PortName { get; set; }
    }
}
