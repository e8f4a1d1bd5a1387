// Stand-in for the ESB Toolkit's itinerary model (Microsoft.Practices.ESB.Itinerary and its Schemas)
// and the BTS context properties the correlation types name. An itinerary here is a plain XML list of
// services kept in a message context property:
//   <Itinerary><Service name="..." type="Orchestration|Messaging" state="Pending|Complete"
//     isRequestResponse="false"><Resolver>MONIKER:\\key=value;</Resolver></Service>...</Itinerary>
// The current service is the first one not Complete; its name, state, type and request-response flag
// are promoted on the message. The real toolkit can't be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Practices.ESB.Itinerary.Schemas;
using Microsoft.XLANGs.BaseTypes;

namespace BTS
{
    public sealed class OutboundTransportLocation : PropertyBase { }

    public sealed class OutboundTransportType : PropertyBase { }
}

namespace Microsoft.Practices.ESB.Itinerary.Schemas
{
    public sealed class ServiceName : PropertyBase { }

    public sealed class ServiceState : PropertyBase { }

    public sealed class ServiceType : PropertyBase { }

    public sealed class IsRequestResponse : PropertyBase { }

    /// <summary>The itinerary of a message, as XML.</summary>
    public sealed class ItineraryHeader : PropertyBase { }
}

namespace Microsoft.Practices.ESB.Itinerary
{
    public interface IItinerary
    {
        IItineraryStep GetItineraryStep(XLANGMessage message);

        bool HasNextService();

        /// <summary>Puts this itinerary on the message and promotes its current service.</summary>
        void Write(XLANGMessage message);
    }

    public interface IItineraryStep
    {
        string ServiceName { get; }

        string ServiceType { get; }

        IItinerary Itinerary { get; }

        ResolverCollection ResolverCollection { get; }
    }

    public static class ItineraryOMFactory
    {
        /// <summary>The itinerary a message carries.</summary>
        public static IItinerary Create(XLANGMessage message)
        {
            string xml = message.GetPropertyValue(typeof(ItineraryHeader)) as string;
            if (string.IsNullOrEmpty(xml))
                throw new InvalidOperationException("The message '" + message.Name + "' carries no itinerary.");
            return new XmlItinerary(xml);
        }

        /// <summary>A fresh itinerary from its XML: every service Pending, so the first one is current.</summary>
        public static IItinerary Create(string itineraryXml)
        {
            XmlItinerary itinerary = new XmlItinerary(itineraryXml);
            itinerary.Restart();
            return itinerary;
        }
    }

    public static class ItineraryHelper
    {
        /// <summary>The current service becomes Complete and the next one current and Pending.</summary>
        public static void AdvanceItinerary(XLANGMessage message)
        {
            XmlItinerary itinerary = (XmlItinerary)ItineraryOMFactory.Create(message);
            itinerary.Advance();
            itinerary.Write(message);
        }
    }

    /// <summary>The resolver strings of a service, read one at a time.</summary>
    [Serializable]
    public sealed class ResolverCollection
    {
        private readonly List<string> _resolvers;
        private int _position = -1;

        public ResolverCollection() : this(new List<string>())
        {
        }

        internal ResolverCollection(List<string> resolvers)
        {
            _resolvers = resolvers;
        }

        public int Count => _resolvers.Count;

        public string Current => _resolvers[_position];

        public bool MoveNext()
        {
            if (_position + 1 >= _resolvers.Count)
                return false;
            _position++;
            return true;
        }
    }

    [Serializable]
    public sealed class SerializableItineraryWrapper
    {
        public IItinerary Itinerary { get; set; }
    }

    [Serializable]
    public sealed class SerializableItineraryStepWrapper
    {
        public IItineraryStep ItineraryStep { get; set; }
    }

    internal sealed class XmlItinerary : IItinerary
    {
        private readonly XmlDocument _document = new XmlDocument();

        public XmlItinerary(string xml)
        {
            _document.LoadXml(xml);
        }

        private List<XmlElement> Services => _document.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Service").ToList();

        private int CurrentIndex => Services.FindIndex(s => s.GetAttribute("state") != "Complete");

        public IItineraryStep GetItineraryStep(XLANGMessage message)
        {
            int current = CurrentIndex;
            if (current < 0)
                throw new InvalidOperationException("The itinerary has no current service: every service is Complete.");
            return new Step(this, Services[current]);
        }

        public bool HasNextService()
        {
            int current = CurrentIndex;
            return current >= 0 && current + 1 < Services.Count;
        }

        public void Write(XLANGMessage message)
        {
            List<XmlElement> services = Services;
            int current = CurrentIndex;
            XmlElement promoted = current >= 0 ? services[current] : services.Last();
            message.SetPropertyValue(typeof(ItineraryHeader), _document.OuterXml);
            message.SetPropertyValue(typeof(ServiceName), promoted.GetAttribute("name"));
            message.SetPropertyValue(typeof(ServiceState), promoted.GetAttribute("state"));
            message.SetPropertyValue(typeof(ServiceType), promoted.GetAttribute("type"));
            message.SetPropertyValue(typeof(IsRequestResponse), promoted.GetAttribute("isRequestResponse") == "true");
        }

        internal void Restart()
        {
            foreach (XmlElement service in Services)
                service.SetAttribute("state", "Pending");
        }

        internal void Advance()
        {
            List<XmlElement> services = Services;
            int current = CurrentIndex;
            if (current < 0)
                throw new InvalidOperationException("The itinerary has no current service to advance.");
            services[current].SetAttribute("state", "Complete");
            if (current + 1 < services.Count)
                services[current + 1].SetAttribute("state", "Pending");
        }

        public override string ToString() => _document.OuterXml;

        private sealed class Step : IItineraryStep
        {
            private readonly XmlElement _service;

            public Step(IItinerary itinerary, XmlElement service)
            {
                Itinerary = itinerary;
                _service = service;
            }

            public string ServiceName => _service.GetAttribute("name");

            public string ServiceType => _service.GetAttribute("type");

            public IItinerary Itinerary { get; }

            public ResolverCollection ResolverCollection =>
                new ResolverCollection(_service.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Resolver").Select(e => e.InnerText).ToList());
        }
    }
}
