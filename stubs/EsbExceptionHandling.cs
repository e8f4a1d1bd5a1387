// Stand-in for the ESB Toolkit's exception management (Microsoft.Practices.ESB.ExceptionHandling and its
// fault schema). A fault here is a plain XML document:
//   <Fault><FaultCode/><FaultDescription/><FailureCategory/><FaultSeverity/><Messages/></Fault>
// with each attached message under Messages. The real toolkit can't be had here.
using System;
using System.Xml;
using Microsoft.Practices.ESB.ExceptionHandling.Schemas.Faults;
using Microsoft.XLANGs.BaseTypes;

namespace Microsoft.Practices.ESB.ExceptionHandling.Schemas.Faults
{
    /// <summary>Element names of the fault document.</summary>
    public static class FaultMessage
    {
        public const string Root = "Fault";
        public const string Messages = "Messages";
        public static readonly string[] Fields = { "FaultCode", "FaultDescription", "FailureCategory", "FaultSeverity" };
    }
}

namespace Microsoft.Practices.ESB.ExceptionHandling
{
    public enum FaultSeverity { Information, Warning, Error, Severe, Critical }

    public static class ExceptionMgmt
    {
        /// <summary>A new fault message with empty fields and no attached messages.</summary>
        public static XLANGMessage CreateFaultMessage()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement(FaultMessage.Root);
            document.AppendChild(root);
            foreach (string field in FaultMessage.Fields)
                root.AppendChild(document.CreateElement(field));
            root.AppendChild(document.CreateElement(FaultMessage.Messages));
            XLANGPart body = new XLANGPart("Body");
            body.LoadFrom(document);
            return new XLANGMessage("FaultMessage", body);
        }

        /// <summary>Attaches a copy of a message's body to the fault, under its name.</summary>
        public static void AddMessage(XLANGMessage fault, XLANGMessage message)
        {
            XmlDocument document = (XmlDocument)fault[0].RetrieveAs(typeof(XmlDocument));
            XmlElement attached = document.CreateElement("Message");
            attached.SetAttribute("name", message.Name);
            XmlDocument body = (XmlDocument)message[0].RetrieveAs(typeof(XmlDocument));
            if (body.DocumentElement != null)
                attached.AppendChild(document.ImportNode(body.DocumentElement, true));
            document.DocumentElement[FaultMessage.Messages].AppendChild(attached);
        }
    }
}
