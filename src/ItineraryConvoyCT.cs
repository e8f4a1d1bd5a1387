/*
 * Declares an orchestration correlation type keyed only on the itinerary service name, state and
 * type. These are the last three properties of ItineraryAdvanceCT, without the transport and
 * request-response ones.
 */
namespace ESB.Extensions.Services {
    using Microsoft.XLANGs.BaseTypes;
    
    
    [CorrelationTypeAttribute(EXLangSAccess.eInternal, new string[] {
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName",
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState",
            "Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType"})]
    internal sealed class ItineraryConvoyCT : global::Microsoft.XLANGs.Core.CorrelationType {
        
        public static readonly global::Microsoft.XLANGs.BaseTypes.EXLangSAccess __access = EXLangSAccess.eInternal;
        // Field initializers build this array once, when the type is initialized, in the same
        // order as the attribute's names. Properties and PropertiesList both hand back this one
        // array rather than a copy, so changing an element affects every instance.
        private static global::Microsoft.XLANGs.BaseTypes.PropertyBase[] _properties = new global::Microsoft.XLANGs.BaseTypes.PropertyBase[] {
                new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName(),
                new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState(),
                new global::Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType()};
        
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
        
        public ItineraryConvoyCT() {
        }
    }
}
