/*
 * Holds a duration read from XML attributes and turns it into a TimeSpan; attributes that are
 * absent stay 0.
 */
using System;
using System.Xml.Serialization;

namespace ESB.Extensions.Resolutions
{
    /// <summary>A duration given as XML attributes: days, hours, minutes and seconds.</summary>
    [Serializable]
    public class BatchTimeout
    {
        [XmlAttribute("days")]
        public int Days { get; set; }

        [XmlAttribute("hours")]
        public int Hours { get; set; }

        [XmlAttribute("minutes")]
        public int Minutes { get; set; }

        [XmlAttribute("seconds")]
        public int Seconds { get; set; }

        public TimeSpan ToTimeSpan()
        {
            // The parts may exceed their units and are added together, so hours 25 gives 1 day and
            // 1 hour. A total that is too large throws ArgumentOutOfRangeException.
            return new TimeSpan(Days, Hours, Minutes, Seconds);
        }
    }
}
