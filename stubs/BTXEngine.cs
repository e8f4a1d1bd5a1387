// Stand-in for the BizTalk XLANG host (Microsoft.BizTalk.XLANGs.BTXEngine): the session that plays the
// message box and the scheduler. It loads the services of an assembly, routes each published message
// to a waiting convoy, to a new activated instance, or keeps it as delivered to no subscriber, and
// runs the instances until all are done or blocked, raising a scope's TimeoutException at its deadline.
// The real host can't be had here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;

namespace Microsoft.BizTalk.XLANGs.BTXEngine
{
    [Serializable]
    public abstract class BTXService : Service
    {
        protected BTXService(Guid instanceId, BTXSession session, string name, BTXEvents tracker)
            : base(instanceId, session, name, tracker)
        {
        }

        protected BTXService(int callIndex, Guid instanceId, BTXService parent, string name)
            : base(instanceId, parent.Session, name, parent.Tracker)
        {
        }
    }

    [Serializable]
    public abstract class BTXPortBase : PortBase
    {
        protected BTXPortBase(int portIndex, IServiceProxy service) : base(portIndex, service) { }

        protected BTXPortBase(BTXPortBase port) : base(port) { }
    }

    /// <summary>Tracking of the host; a plain no-op here.</summary>
    public class BTXEvents
    {
        public void FireEvent(Microsoft.XLANGs.RuntimeTypes.Location location, Microsoft.XLANGs.RuntimeTypes.EventData data, object trackDataStream)
        {
        }
    }

    public class BTXSession
    {
        private sealed class ActivationSubscription
        {
            public Type ServiceType;
            public int Index;
            public PredicateGroup[] Predicates;
            public CorrelationType[] Convoy;
        }

        private readonly List<ActivationSubscription> _activations = new List<ActivationSubscription>();
        private readonly Dictionary<string, Func<XmlDocument, XmlDocument>> _handlers = new Dictionary<string, Func<XmlDocument, XmlDocument>>();
        private sealed class Convoy
        {
            public Service Instance;
            public CorrelationType[] Types;
            public object[] Key;
            public Guid Following;
        }

        private readonly List<Convoy> _convoys = new List<Convoy>();
        private readonly List<Service> _instances = new List<Service>();
        private readonly List<XLANGMessage> _undelivered = new List<XLANGMessage>();

        public BTXEvents Tracker { get; } = new BTXEvents();

        /// <summary>Every instance the session started, in order.</summary>
        public IList<Service> Instances => _instances.AsReadOnly();

        /// <summary>Messages that matched no subscription: what the host reads as output.</summary>
        public IList<XLANGMessage> Undelivered => _undelivered.AsReadOnly();

        /// <summary>Subscribes the activating services of an assembly: the services with activation subscriptions.</summary>
        public void LoadServices(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(t => typeof(BTXService).IsAssignableFrom(t) && !t.IsAbstract))
            {
                object[] subscriptions = (object[])type.GetProperty("StaticSubscriptionsInformation")?.GetValue(null);
                if (subscriptions == null)
                    continue;
                object[] convoys = (object[])type.GetProperty("StaticConvoySetInformation")?.GetValue(null);
                for (int i = 0; i < subscriptions.Length; i++)
                {
                    object[] entry = (object[])subscriptions[i];
                    if ((bool)entry[4])
                        _activations.Add(new ActivationSubscription
                        {
                            ServiceType = type,
                            Index = i,
                            Predicates = (PredicateGroup[])entry[2],
                            Convoy = convoys == null ? null : (CorrelationType[])convoys[0],
                        });
                }
            }
        }

        /// <summary>Answers the requests sent on every request-response port of that name.</summary>
        public void BindPort(string portName, Func<XmlDocument, XmlDocument> handler)
        {
            _handlers[portName] = handler;
        }

        /// <summary>
        /// Puts a copy of the message in the message box: to the instance whose convoy it belongs to,
        /// else to a new instance of each service whose activation subscription it matches, else to
        /// the undelivered messages.
        /// </summary>
        public void Publish(XLANGMessage message)
        {
            XLANGMessage copy = new XLANGMessage(message.Name, Enumerable.Range(0, message.Count).Select(i => new XLANGPart(message[i].Name)).ToArray());
            copy.CopyFrom(message);
            foreach (Convoy convoy in _convoys)
            {
                if (convoy.Instance.Status == ServiceStatus.Running && convoy.Key.SequenceEqual(ConvoyKey(convoy.Types, copy)))
                {
                    convoy.Instance.Deliver(convoy.Following, copy);
                    return;
                }
            }
            bool delivered = false;
            foreach (ActivationSubscription activation in _activations)
            {
                if (!activation.Predicates.Any(group => group.Matches(copy)))
                    continue;
                Service instance = Create(activation.ServiceType);
                object[] subscriptions = StaticSubscriptions(activation.ServiceType);
                Guid[] ids = new Guid[subscriptions.Length];
                for (int i = 0; i < ids.Length; i++)
                    ids[i] = HashHelper.Hash(instance.InstanceId + "/" + i);
                instance.SetActivationSubscriptions(ids);
                if (activation.Convoy != null)
                    _convoys.Add(new Convoy
                    {
                        Instance = instance,
                        Types = activation.Convoy,
                        Key = ConvoyKey(activation.Convoy, copy),
                        Following = ids[Array.FindIndex(subscriptions, entry => !(bool)((object[])entry)[4])],
                    });
                instance.Deliver(ids[activation.Index], copy);
                delivered = true;
            }
            if (!delivered)
                _undelivered.Add(copy);
        }

        /// <summary>Starts a new instance of a service with the arguments of an exec.</summary>
        internal void Exec(Type serviceType, object[] arguments)
        {
            Create(serviceType).Arguments = arguments;
        }

        internal XLANGMessage Invoke(string portName, XLANGMessage request)
        {
            Func<XmlDocument, XmlDocument> handler;
            if (!_handlers.TryGetValue(portName, out handler))
                throw new InvalidOperationException("No handler is bound to the port '" + portName + "'.");
            XLANGPart body = new XLANGPart("Body");
            body.LoadFrom(handler((XmlDocument)request[0].RetrieveAs(typeof(XmlDocument))));
            return new XLANGMessage(portName + "Response", body);
        }

        /// <summary>
        /// Runs the instances until none has a segment ready. When some wait on a scope with a
        /// deadline, it waits for the earliest one and raises that scope's TimeoutException.
        /// </summary>
        public void Run()
        {
            for (;;)
            {
                Service ready = _instances.FirstOrDefault(s => s.HasReadySegment);
                if (ready != null)
                {
                    ready.RunNext();
                    continue;
                }
                var next = _instances.Where(s => s.Status == ServiceStatus.Running)
                    .SelectMany(s => s.ActiveContexts.Where(c => c.Deadline.HasValue && !c.TimedOut).Select(c => new { Service = s, Context = c }))
                    .OrderBy(x => x.Context.Deadline.Value)
                    .FirstOrDefault();
                if (next == null)
                    return;
                TimeSpan wait = next.Context.Deadline.Value - DateTime.UtcNow;
                if (wait > TimeSpan.Zero)
                    Thread.Sleep(wait);
                next.Context.TimedOut = true;
                next.Service.RaiseError(next.Context, new Microsoft.XLANGs.BaseTypes.TimeoutException("The scope '" + next.Context.Name + "' timed out."));
            }
        }

        private Service Create(Type serviceType)
        {
            Service instance = (Service)Activator.CreateInstance(serviceType, Guid.NewGuid(), this, Tracker);
            _instances.Add(instance);
            return instance;
        }

        private static object[] StaticSubscriptions(Type serviceType)
        {
            return (object[])serviceType.GetProperty("StaticSubscriptionsInformation").GetValue(null);
        }

        private static object[] ConvoyKey(CorrelationType[] types, XLANGMessage message)
        {
            return types.SelectMany(type => type.KeyOf(message)).ToArray();
        }
    }
}
