/*
 * Declares an orchestration correlation type that matches messages on six context properties:
 * outbound transport location and type, plus the itinerary request-response flag and service name,
 * state and type. The static constructor fills one shared property array. The instance Properties
 * override and the static PropertiesList both return that same array.
 */
namespace ESB.Extensions.Services {
    using Microsoft.XLANGs.BaseTypes;
    
    
    [CorrelationTypeAttribute(EXLangSAccess.eInternal, new string[] {
            "BTS.OutboundTransportLocation",
            "BTS.OutboundTransportType",
            "Microsoft.Practices.ESB.Itinerary.Schemas.IsRequestResponse",
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName",
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState",
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType"})]
    internal sealed class ItineraryAdvanceCT : global::Microsoft.XLANGs.Core.CorrelationType {
        
        public static readonly global::Microsoft.XLANGs.BaseTypes.EXLangSAccess __access;
        private static global::Microsoft.XLANGs.BaseTypes.PropertyBase[] _properties;
        
        public override global::Microsoft.XLANGs.BaseTypes.PropertyBase[] Properties {
            get {
                return _properties;
            }
        }
        
        public static global::Microsoft.XLANGs.BaseTypes.PropertyBase[] PropertiesList {
            get {
                return _properties;
            }
        }
        
        public ItineraryAdvanceCT() {
        }
        
        // Runs once before the type is first used, so __access and _properties are set before
        // either getter can read them. The array lists the same six properties in the same order
        // as the attribute's name list, and both should change together.
        static ItineraryAdvanceCT() {
            __access = EXLangSAccess.eInternal;
            _properties = new global::Microsoft.XLANGs.BaseTypes.PropertyBase[] {
                    new global::BTS.OutboundTransportLocation(),
                    new global::BTS.OutboundTransportType(),
                    new global::Microsoft.Practices.ESB.Itinerary.Schemas.IsRequestResponse(),
                    new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName(),
                    new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState(),
                    new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType()};
        }
    }
}
