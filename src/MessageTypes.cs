namespace ESB.Extensions.Services
{
    using System;
    using System.Xml;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;

    /// <summary>
    /// The fault message: its part Body holds the fault document, whose distinguished fields are its
    /// child elements of the same name.
    /// </summary>
    [System.SerializableAttribute()]
    public sealed class FaultMsgType : Microsoft.XLANGs.Core.XMessage
    {
        public __Body Body;

        public FaultMsgType(string msgName, Microsoft.XLANGs.Core.Context ctx) :
                base(msgName, ctx)
        {
            Body = AddPart(new __Body("Body"));
        }

        [System.SerializableAttribute()]
        public sealed class __Body : Microsoft.XLANGs.BaseTypes.XLANGPart
        {
            public __Body(string partName) :
                    base(partName)
            {
            }

            public void SetDistinguishedField(string field, object value)
            {
                XmlElement element = ((XmlDocument)RetrieveAs(typeof(XmlDocument))).DocumentElement?[field];
                if (element == null)
                    throw new InvalidOperationException("The fault document has no field " + field + ".");
                element.InnerText = Convert.ToString(value);
            }
        }
    }

    /// <summary>The request of MergeBatchSequence: its part Body holds a serialized sp_MergeBatchSequence.</summary>
    [System.SerializableAttribute()]
    public sealed class MergeBatchSequenceRequestMT : Microsoft.XLANGs.Core.XMessage
    {
        public Microsoft.XLANGs.BaseTypes.XLANGPart Body;

        public MergeBatchSequenceRequestMT(string msgName, Microsoft.XLANGs.Core.Context ctx) :
                base(msgName, ctx)
        {
            Body = AddPart(new Microsoft.XLANGs.BaseTypes.XLANGPart("Body"));
        }
    }

    /// <summary>The response of MergeBatchSequence: its part Body holds an sp_MergeBatchSequenceResponse.</summary>
    [System.SerializableAttribute()]
    public sealed class MergeBatchSequenceResponseMT : Microsoft.XLANGs.Core.XMessage
    {
        public Microsoft.XLANGs.BaseTypes.XLANGPart Body;

        public MergeBatchSequenceResponseMT(string msgName, Microsoft.XLANGs.Core.Context ctx) :
                base(msgName, ctx)
        {
            Body = AddPart(new Microsoft.XLANGs.BaseTypes.XLANGPart("Body"));
        }
    }
}
