using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.XLANGs.BaseTypes;

namespace ESB.Extensions.Resolutions
{
    /// <summary>
    /// What the send pipeline service runs: the send pipeline, how long a batch collects messages,
    /// and the comparer that orders the batch (both types by assembly-qualified name).
    /// </summary>
    [Serializable]
    public class SendPipelineServiceResolution
    {
        [XmlElement("SendPipelineType")]
        public string SendPipelineTypeName { get; set; }

        [XmlIgnore]
        public Type SendPipelineType
        {
            get { return Type.GetType(SendPipelineTypeName, true); }
        }

        public BatchTimeout BatchTimeout { get; set; }

        [XmlElement("XLANGMessageComparer")]
        public string XLANGMessageComparerTypeName { get; set; }

        /// <summary>A new instance of the comparer type.</summary>
        [XmlIgnore]
        public IComparer<XLANGMessage> XLANGMessageComparerInstance
        {
            get
            {
                Type type = Type.GetType(XLANGMessageComparerTypeName, true);
                IComparer<XLANGMessage> comparer = Activator.CreateInstance(type) as IComparer<XLANGMessage>;
                if (comparer == null)
                    throw new InvalidOperationException("The type '" + XLANGMessageComparerTypeName + "' is not an IComparer<XLANGMessage>.");
                return comparer;
            }
        }
    }
}
