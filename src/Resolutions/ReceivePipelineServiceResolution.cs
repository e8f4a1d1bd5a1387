using System;
using System.Xml.Serialization;

namespace ESB.Extensions.Resolutions
{
    /// <summary>What the receive pipeline service runs: the receive pipeline, by assembly-qualified type name.</summary>
    [Serializable]
    public class ReceivePipelineServiceResolution
    {
        [XmlElement("ReceivePipelineType")]
        public string ReceivePipelineTypeName { get; set; }

        [XmlIgnore]
        public Type ReceivePipelineType
        {
            get { return Type.GetType(ReceivePipelineTypeName, true); }
        }
    }
}
