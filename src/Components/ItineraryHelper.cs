namespace ESB.Extensions.Components
{
    using Microsoft.Practices.ESB.Itinerary;
    using Microsoft.XLANGs.BaseTypes;

    public static class ItineraryHelper
    {
        /// <summary>Gives the message a fresh itinerary from that XML, its first step current.</summary>
        public static void Initialize(string itineraryXml, XLANGMessage msg)
        {
            ItineraryOMFactory.Create(itineraryXml).Write(msg);
        }
    }
}
