/*
 * Declares the state of the service: static tables that every instance shares, and per-instance
 * fields for subscription ids, tracking arrays and three ports.
 */
namespace ESB.Extensions.Services
{
    using System;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;
    using Microsoft.XLANGs.RuntimeTypes;

    // The static tables the static constructor fills, the per-instance subscription ids, and the port
    // fields that _portInfo finds by name through reflection. segment2 reads the tracking tables
    // through this, so each instance holds them in instance fields.
    internal sealed partial class SendPipelineService
    {
        public static Microsoft.XLANGs.BaseTypes.EXLangSAccess __access;
        public static bool __execable;
        private static Microsoft.XLANGs.Core.CorrelationType[] _correlationTypes;
        internal static Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceName;
        internal static Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceState;
        internal static Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceType;
        private static Microsoft.XLANGs.Core.PredicateGroup[] _predicates0;
        private static Microsoft.XLANGs.Core.PortInfo[] _portInfo;
        private static System.Guid _serviceId;
        private static object _lockIdentity;
        private static string _symODXML;
        private static Microsoft.XLANGs.Core.CachedObject[] _locations;
        private static Microsoft.XLANGs.RuntimeTypes.Location[] __staticEventLocations;
        private static Microsoft.XLANGs.RuntimeTypes.EventData[] __staticEventData;
        /// <summary>
        /// These initializers copy only the array reference when an instance is constructed, so
        /// every instance points at the same static tracking arrays. The static constructor has to
        /// fill those arrays before the first instance exists, or the instance fields stay null.
        /// </summary>
        private Microsoft.XLANGs.RuntimeTypes.Location[] __eventLocations = __staticEventLocations;
        private Microsoft.XLANGs.RuntimeTypes.EventData[] __eventData = __staticEventData;
        private static int[] __progressLocation0;
        private static int[] __progressLocation1;
        private static int[] __progressLocation2;
        private static int[] __progressLocation3;
        private static int[] __progressLocation4;
        private static int[] __progressLocation5;
        private static int[][] __progressLocations;
        /// <summary>
        /// The ids are held per instance because the session builds them for each new instance by
        /// hashing its InstanceId with a subscription index, as in InstanceId + "/0". No two
        /// instances therefore share them.
        /// </summary>
        private System.Guid[] _activationSubIds;
        private System.Guid[] _convoySetIds;
        /// <summary>
        /// _portInfo looks up each port field by name, so renaming a port field breaks that lookup.
        /// DocumentProcessing and PublishingDirect share one port type but are separate ports.
        /// </summary>
        private XmlDocumentPortType DocumentProcessing;
        private XmlDocumentPortType PublishingDirect;
        private FaultProcessingType FaultProcessing;
    }
}
