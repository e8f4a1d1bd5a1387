// Stand-in for the BizTalk XLANG base types (Microsoft.XLANGs.BaseTypes): the attributes and enums that
// the compiled orchestrations carry, message context properties, and the user-code view of a message.
// Written from what this project calls; the real engine can't be had here.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.XLANGs.BaseTypes
{
    public enum EXLangSAccess { eInternal = 4 }
    public enum EXLangSServiceInfo { eLongRunning = 8 }
    public enum EXLangSCallCompensationInfo { eNone }
    public enum EXLangPredicateOperator { Equal = 2 }
    [Flags] public enum EXLangSParameter { ePort = 2, eImplements = 64, eUses = 32 }
    public enum Polarity { implements, uses }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CallCompensationAttribute : Attribute
    {
        public CallCompensationAttribute(EXLangSCallCompensationInfo info, string[] called, string[] compensated) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class StaticSubscriptionAttribute : Attribute
    {
        public StaticSubscriptionAttribute(int index, string port, string operation, int convoyIndex, int filterIndex, bool activation) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ActivationPredicateAttribute : Attribute
    {
        public ActivationPredicateAttribute(int index, bool[] groupStarts, Type[] properties, EXLangPredicateOperator[] operators, object[] values) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServicePortsAttribute : Attribute
    {
        public ServicePortsAttribute(EXLangSParameter[] kinds, Type[] types, string[] names, Type[] links) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public ServiceAttribute(EXLangSAccess access, EXLangSServiceInfo info) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceCallTreeAttribute : Attribute
    {
        public ServiceCallTreeAttribute(Type[] invoked, Type[] called, Type[] execed) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BPELExportableAttribute : Attribute
    {
        public BPELExportableAttribute(bool exportable) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class StaticConvoyAttribute : Attribute
    {
        public StaticConvoyAttribute(int index, Type[] correlationTypes) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PortTypeAttribute : Attribute
    {
        public PortTypeAttribute(EXLangSAccess access, string name) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class PortTypeOperationAttribute : Attribute
    {
        public PortTypeOperationAttribute(string name, Type[] messageTypes, string[] faults) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CorrelationTypeAttribute : Attribute
    {
        public CorrelationTypeAttribute(EXLangSAccess access, params string[] properties) { }
    }

    /// <summary>A message context property; its type is its key in a message's context.</summary>
    public abstract class PropertyBase
    {
    }

    /// <summary>Raised by the engine in a scope whose deadline has passed.</summary>
    public class TimeoutException : Exception
    {
        public TimeoutException(string message) : base(message) { }
    }

    /// <summary>One part of a message: an XML document.</summary>
    public class XLANGPart
    {
        private XmlDocument _document = new XmlDocument();

        public XLANGPart(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>Loads a copy of an XmlDocument; null leaves an empty document.</summary>
        public void LoadFrom(object source)
        {
            if (source == null)
                _document = new XmlDocument();
            else if (source is XmlDocument document)
                _document = (XmlDocument)document.Clone();
            else
                throw new ArgumentException("A part loads from an XmlDocument, not from " + source.GetType().FullName);
        }

        public object RetrieveAs(Type type)
        {
            if (type != typeof(XmlDocument))
                throw new ArgumentException("A part is retrieved as an XmlDocument, not as " + type.FullName);
            return _document;
        }
    }

    /// <summary>The user-code view of a message: its parts and its context properties.</summary>
    public class XLANGMessage
    {
        private readonly List<XLANGPart> _parts = new List<XLANGPart>();
        private readonly Dictionary<Type, object> _context = new Dictionary<Type, object>();

        public XLANGMessage(string name, params XLANGPart[] parts)
        {
            Name = name;
            _parts.AddRange(parts);
        }

        public string Name { get; }

        public int Count => _parts.Count;

        public XLANGPart this[int partIndex] => _parts[partIndex];

        protected T AddPart<T>(T part) where T : XLANGPart
        {
            _parts.Add(part);
            return part;
        }

        /// <summary>The value of a context property, or null when the message doesn't carry it.</summary>
        public object GetPropertyValue(Type propertyType)
        {
            object value;
            return _context.TryGetValue(propertyType, out value) ? value : null;
        }

        public void SetPropertyValue(Type propertyType, object value)
        {
            _context[propertyType] = value;
        }

        /// <summary>Makes this message a copy of another: each part's document and the whole context.</summary>
        public void CopyFrom(XLANGMessage source)
        {
            for (int i = 0; i < _parts.Count && i < source.Count; i++)
                _parts[i].LoadFrom(source[i].RetrieveAs(typeof(XmlDocument)));
            _context.Clear();
            foreach (KeyValuePair<Type, object> property in source._context)
                _context[property.Key] = property.Value;
        }
    }
}
