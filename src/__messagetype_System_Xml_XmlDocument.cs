// The message type of an orchestration message variable declared as System.Xml.XmlDocument: one part,
// named part, that holds the document.
[System.SerializableAttribute()]
public sealed class __messagetype_System_Xml_XmlDocument : Microsoft.XLANGs.Core.XMessage
{
    public Microsoft.XLANGs.BaseTypes.XLANGPart part;

    public __messagetype_System_Xml_XmlDocument(string msgName, Microsoft.XLANGs.Core.Context ctx) :
            base(msgName, ctx)
    {
        part = AddPart(new Microsoft.XLANGs.BaseTypes.XLANGPart("part"));
    }
}
