/*
 * Defines the two one-way port types that the service's ports use: one carries a message whose
 * single part is an XmlDocument, and the other carries fault messages. Each type exposes its
 * operation as a static OperationInfo, names it again in its PortTypeOperation attribute, and
 * returns it by name through OperationsInformation, so the name string must be the same in all
 * three places. Clone copies a port through the copy constructor.
 */
namespace ESB.Extensions.Services
{
    using System;
    using System.Collections;
    using Microsoft.XLANGs.Core;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.BizTalk.XLANGs.BTXEngine;
    using System.Web.Services.Description;

    /// <summary>
    /// One-way port type carrying any XML document; the operation name matches the OperationInfo name
    /// and the OperationsInformation key.
    /// </summary>
    [Microsoft.XLANGs.BaseTypes.PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "")]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("XmlDocument", new System.Type[] {
            typeof(__messagetype_System_Xml_XmlDocument)}, new string[] {})]
    [System.SerializableAttribute()]
    internal sealed class XmlDocumentPortType : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
    {
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;

        // The operation is OneWay: it sends one message of the XmlDocument message type and gets
        // no reply.
        public static Microsoft.XLANGs.Core.OperationInfo XmlDocument = new Microsoft.XLANGs.Core.OperationInfo("XmlDocument", OperationFlow.OneWay, typeof(ESB.Extensions.Services.XmlDocumentPortType), typeof(__messagetype_System_Xml_XmlDocument), null, new System.Type[] {}, new string[] {});

        // portInfo is the port's index, which the base constructor takes as portIndex, and s is
        // the service instance that owns the port.
        public XmlDocumentPortType(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) :
                base(portInfo, s)
        {
        }

        public XmlDocumentPortType(ESB.Extensions.Services.XmlDocumentPortType p) :
                base(p)
        {
        }

        public override Microsoft.XLANGs.Core.PortBase Clone()
        {
            return new ESB.Extensions.Services.XmlDocumentPortType(this);
        }

        public static System.Collections.Hashtable OperationsInformation
        {
            get
            {
                // Every read builds a new Hashtable, so a caller that changes its table affects no
                // other caller's table.
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                h["XmlDocument"] = XmlDocument;
                return h;
            }
        }
    }

    /// <summary>One-way port type that posts fault messages to exception handling.</summary>
    [Microsoft.XLANGs.BaseTypes.PortTypeAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, "")]
    [Microsoft.XLANGs.BaseTypes.PortTypeOperationAttribute("PostFault", new System.Type[] {
            typeof(FaultMsgType)}, new string[] {})]
    [System.SerializableAttribute()]
    internal sealed class FaultProcessingType : Microsoft.BizTalk.XLANGs.BTXEngine.BTXPortBase
    {
        public readonly static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;

        // This operation's message type is FaultMsgType, so only fault messages of that type go
        // out on this port.
        public static Microsoft.XLANGs.Core.OperationInfo PostFault = new Microsoft.XLANGs.Core.OperationInfo("PostFault", OperationFlow.OneWay, typeof(ESB.Extensions.Services.FaultProcessingType), typeof(FaultMsgType), null, new System.Type[] {}, new string[] {});

        public FaultProcessingType(int portInfo, Microsoft.XLANGs.Core.IServiceProxy s) :
                base(portInfo, s)
        {
        }

        public FaultProcessingType(ESB.Extensions.Services.FaultProcessingType p) :
                base(p)
        {
        }

        public override Microsoft.XLANGs.Core.PortBase Clone()
        {
            return new ESB.Extensions.Services.FaultProcessingType(this);
        }

        public static System.Collections.Hashtable OperationsInformation
        {
            get
            {
                System.Collections.Hashtable h = new System.Collections.Hashtable();
                // The key must equal the OperationInfo name, because a Hashtable lookup by any
                // other name returns null.
                h["PostFault"] = PostFault;
                return h;
            }
        }
    }
}
