// Stand-in for the XLANG engine's messages, ports, subscriptions, correlations and predicates
// (Microsoft.XLANGs.Core). Written from what the compiled orchestrations call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web.Services.Description;
using Microsoft.XLANGs.BaseTypes;

namespace Microsoft.XLANGs.Core
{
    /// <summary>A message variable of an orchestration, owned by one of its scopes.</summary>
    [Serializable]
    public abstract class XMessage : XLANGMessage
    {
        protected XMessage(string name, Context owner) : base(name)
        {
        }

        public void ConstructionCompleteEvent(bool complete)
        {
        }

        public object GetPropertyValueThrows(Type propertyType)
        {
            object value = GetPropertyValue(propertyType);
            if (value == null)
                throw new InvalidOperationException("The message '" + Name + "' has no context property " + propertyType.FullName + ".");
            return value;
        }
    }

    /// <summary>A received message on its way to a message variable.</summary>
    public sealed class Envelope
    {
        internal Envelope(XLANGMessage message)
        {
            Message = message;
        }

        internal XLANGMessage Message { get; }
    }

    public static class HashHelper
    {
        public static Guid HashServiceType(Type serviceType) => Hash(serviceType.FullName);

        public static Guid HashPort(Type serviceType, string portName) => Hash(serviceType.FullName + "/" + portName);

        internal static Guid Hash(string name)
        {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
        }
    }

    public sealed class OperationInfo
    {
        public OperationInfo(string name, OperationFlow flow, Type portType, Type requestType, Type responseType, Type[] faultTypes, string[] faultNames)
        {
            Flow = flow;
        }

        public OperationFlow Flow { get; }
    }

    public sealed class PortInfo
    {
        public PortInfo(OperationInfo[] operations, FieldInfo field, Polarity polarity, bool isDynamic, Guid id, object binding)
        {
            Operations = operations;
            Name = field.Name;
            Id = id;
        }

        public OperationInfo[] Operations { get; }

        public string Name { get; }

        public Guid Id { get; }
    }

    /// <summary>
    /// A port of a service instance. Receiving takes the messages the session delivered for a
    /// subscription (or, with no subscription, the responses to this port's requests); sending on a
    /// one-way port publishes to the session's message box, and a request-response port is answered
    /// by the handler the host bound to the port's name.
    /// </summary>
    [Serializable]
    public abstract class PortBase
    {
        private readonly Service _service;
        private readonly PortInfo _info;

        protected PortBase(int portIndex, IServiceProxy service)
        {
            _service = (Service)service;
            _info = _service.PortInformation[portIndex];
        }

        protected PortBase(PortBase port)
        {
            _service = port._service;
            _info = port._info;
        }

        public abstract PortBase Clone();

        public bool GetMessageId(Subscription subscription, Segment segment, Context context, out Envelope envelope)
        {
            return _service.TryTake(subscription == null ? _info.Id : subscription.Id, segment, out envelope);
        }

        public void ReceiveMessage(int operation, Envelope envelope, XMessage message, Correlation[] initialize, Context context, Segment segment)
        {
            message.CopyFrom(envelope.Message);
        }

        public void SendMessage(int operation, XMessage message, Correlation[] initialize, Correlation[] follow, Context context, Segment segment, ActivityFlags flags)
        {
            if (_info.Operations[operation].Flow == OperationFlow.RequestResponse)
                _service.Deliver(_info.Id, _service.Session.Invoke(_info.Name, message));
            else
                _service.Session.Publish(message);
        }

        public void Close(Context context, Segment segment)
        {
        }

    }

    public sealed class Subscription
    {
        internal Subscription(Guid id)
        {
            Id = id;
        }

        internal Guid Id { get; }
    }

    [Serializable]
    public sealed class SubscriptionWrapper
    {
        private readonly Subscription _subscription;

        public SubscriptionWrapper(Guid subscriptionId, PortBase port, Service service)
        {
            _subscription = new Subscription(subscriptionId);
        }

        public Subscription getSubscription(Service service) => _subscription;
    }

    /// <summary>A correlation type: the context properties whose values make up its key.</summary>
    public abstract class CorrelationType
    {
        public abstract PropertyBase[] Properties { get; }

        internal object[] KeyOf(XLANGMessage message)
        {
            PropertyBase[] properties = Properties;
            object[] key = new object[properties.Length];
            for (int i = 0; i < properties.Length; i++)
                key[i] = message.GetPropertyValue(properties[i].GetType());
            return key;
        }
    }

    /// <summary>
    /// A correlation set of a service instance. The session routes a convoy by the service's static
    /// convoy set from the activating message on, and nothing here follows the other correlations,
    /// so a correlation set holds nothing more.
    /// </summary>
    [Serializable]
    public sealed class Correlation
    {
        public Correlation(Service service, int correlationTypeIndex, int index)
        {
        }
    }

    public abstract class PredicateBase
    {
        public enum Operators { Equal }

        internal abstract bool Matches(XLANGMessage message);
    }

    /// <summary>A property compared with a value.</summary>
    public sealed class FullySpecifiedPredicate : PredicateBase
    {
        private readonly PropertyBase _property;
        private readonly object _value;

        public FullySpecifiedPredicate(PropertyBase property, Operators op, object value)
        {
            _property = property;
            _value = value;
        }

        internal override bool Matches(XLANGMessage message)
        {
            object actual = message.GetPropertyValue(_property.GetType());
            return actual != null && Convert.ToString(actual) == Convert.ToString(_value);
        }
    }

    /// <summary>Predicates that must all match.</summary>
    public class PredicateGroup
    {
        private readonly List<PredicateBase> _predicates;

        public PredicateGroup(int capacity)
        {
            _predicates = new List<PredicateBase>(capacity);
        }

        public void Add(PredicateBase predicate)
        {
            _predicates.Add(predicate);
        }

        internal bool Matches(XLANGMessage message) => _predicates.TrueForAll(p => p.Matches(message));
    }
}
