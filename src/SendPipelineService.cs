/*
 * Declares an XLANG orchestration service that the engine activates when a message arrives on the
 * DocumentProcessing port with ServiceName "SendPipelineService", ServiceState "Pending" and
 * ServiceType "Orchestration", as the class attributes declare. A second, non-activating
 * subscription on the same port is tied to the ItineraryConvoyCT convoy set. The static
 * constructor builds the type-level tables once: correlation types, predicates, the three port
 * descriptors, event locations and their per-segment progress maps. It then caches them under the
 * service id. Every instance constructor goes through ConstructorHelper, which builds the six
 * segments and the root state context before FinalConstruct. Besides implementing
 * DocumentProcessing, the service uses the PublishingDirect and FaultProcessing ports.
 */
using System;
using System.Collections;
using System.Resources;
using System.Reflection;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.Core;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.XLANGs.Pipeline;

namespace ESB.Extensions.Services
{ 
	[BPELExportable(false)]
	[Microsoft.XLANGs.BaseTypes.Service(EXLangSAccess.eInternal, EXLangSServiceInfo.eLongRunning)]
	[ServiceCallTree(new System.Type[] {}, new System.Type[] {}, new System.Type[] {})]
	[ServicePorts(new EXLangSParameter[] {EXLangSParameter.ePort | EXLangSParameter.eImplements, EXLangSParameter.ePort | EXLangSParameter.eUses, EXLangSParameter.ePort | EXLangSParameter.eUses}, new System.Type[] {typeof(XmlDocumentPortType), typeof(XmlDocumentPortType), typeof(FaultProcessingType)}, new string[] {"DocumentProcessing", "PublishingDirect","FaultProcessing"}, new Type[] {null, null, null})]
	[System.Serializable]
	[ActivationPredicate(0, new bool[] {true, false, false}, new System.Type[] {typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName), typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState), typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType)}, new EXLangPredicateOperator[] {EXLangPredicateOperator.Equal, EXLangPredicateOperator.Equal, EXLangPredicateOperator.Equal}, new object[] {"SendPipelineService", "Pending", "Orchestration"})]
	[StaticSubscription(0, "DocumentProcessing", "XmlDocument", 0, 0, true)]
	[StaticSubscription(1, "DocumentProcessing", "XmlDocument", -1, 0, false)]
	[StaticConvoy(0, new System.Type[] {typeof(ItineraryConvoyCT)})]
	internal sealed partial class SendPipelineService : BTXService
	{
		#region Port Information

		// Hands out the shared static port table itself, not a copy, so every instance sees the
		// same three PortInfo objects in attribute order.
		public override Microsoft.XLANGs.Core.PortInfo[] PortInformation
		{
			get
			{
				return _portInfo;
			}
		}
		
		// Builds a fresh Hashtable on every read, keyed by each PortInfo's Name, so callers can
		// change their copy without touching _portInfo.
		public static System.Collections.Hashtable PortsInformation
		{
			get
			{
				System.Collections.Hashtable portsInfo = new System.Collections.Hashtable();
				// Entries are added in table order, so if two ports ever reported the same Name,
				// the later one would replace the earlier one.
				portsInfo[_portInfo[0].Name] = _portInfo[0];
				portsInfo[_portInfo[1].Name] = _portInfo[1];
				portsInfo[_portInfo[2].Name] = _portInfo[2];
				return portsInfo;
			}
		}

		#endregion

		#region CalledServices And ExecedServices

		// Returns a new empty array on each read, declaring no invoked services.
		public static System.Type[] InvokedServicesTypes 
		{
			get
			{
				return new System.Type[0];
			}
		}

		// Returns a new empty array on each read, declaring no called services.
		public static System.Type[] CalledServicesTypes 
		{
			get
			{
				return new System.Type[0];
			}
		}

		// AdvanceItinerary is the only type listed here, so it is the one service this
		// orchestration declares it can exec into.
		public static System.Type[] ExecedServicesTypes
		{
			get
			{
				return new System.Type[] {typeof(ESB.Extensions.Services.AdvanceItinerary)};
			}
		}				
		#endregion

		#region Constructor(s)

		// Used when the engine starts the service as a top-level instance with its own session and
		// event tracker.
		public SendPipelineService(System.Guid instanceId,  BTXSession session, BTXEvents tracker) : base(instanceId, session, "SendPipelineService", tracker)
		{
			ConstructorHelper();
		}

		// Used when a parent service starts this one; callIndex and parent go to the base instead
		// of a session and tracker.
		public SendPipelineService(int callIndex, System.Guid instanceId,  Microsoft.BizTalk.XLANGs.BTXEngine.BTXService parent) : base(callIndex, instanceId, parent, "SendPipelineService")
		{
			// Both constructors share this helper, so the segment table and root context are built
			// the same way whichever entry point is taken.
			ConstructorHelper();
			
		}

		// Runs before FinalConstruct, which therefore sees _segments, _rootContext and _stateMgrs
		// already assigned.
		private void ConstructorHelper()
		{
			// Each Segment's last argument equals its position in this array, and
			// __progressLocations uses the same index order, so adding or reordering a segment
			// means changing both tables together.
			_segments=new Microsoft.XLANGs.Core.Segment[] {
				new global::Microsoft.XLANGs.Core.Segment(segment0, 0, 0, 0),
				new global::Microsoft.XLANGs.Core.Segment(segment1, 1, 1, 1),
				new global::Microsoft.XLANGs.Core.Segment(segment2, 1, 2, 2),
				new global::Microsoft.XLANGs.Core.Segment(segment3, 1, 3, 3),
				new global::Microsoft.XLANGs.Core.Segment(segment4, 1, 3, 4),
				new global::Microsoft.XLANGs.Core.Segment(segment5, 1, 2, 5),
            };
			// A new instance starts with a lock count of zero.
			_Locks=0;
			_rootContext=new SendPipelineService.__SendPipelineService_root_0(this);
			// Only slot 0 of the four state-manager slots is filled here, with the root context;
			// slots 1 to 3 start null.
			_stateMgrs=new global::Microsoft.XLANGs.Core.IStateManager[4];
			_stateMgrs[0]=_rootContext;
			FinalConstruct();
		}
		#endregion

		#region Activation context

		// Per-instance storage for the activation subscription ids; the base class reads and
		// writes it through this override.
		protected override Guid[] ActivationSubGuids
		{
			get
			{
				return _activationSubIds;
			}
			set
			{
				_activationSubIds = value;
			}
		}


		// _lockIdentity is one static object created in the static constructor, so every instance
		// of this service returns the same lock object.
		protected override object StaleStateLock
		{
			get
			{
				return _lockIdentity;
			}
		}

		// Always true, matching the activating subscription and ActivationPredicate declared on
		// the class.
		protected override bool HasActivation
		{
			get
			{
				return true;
			}
		}

		#endregion

		#region Service Attributes

		// Per-instance flag that starts false; nothing in this class sets it.
		internal bool IsExeced = false;

		// Runs once per AppDomain, before the first instance or static member is used, and fills
		// every static table the properties below return.
		static SendPipelineService()
		{
			__access=EXLangSAccess.eInternal;
			__execable=false;
			// The id comes from hashing the service type, so it stays the same for a given type;
			// UUID and ServiceId both return it.
			_serviceId=HashHelper.HashServiceType(typeof(SendPipelineService));
			_lockIdentity=new object();
			// The order of this array matters: StaticConvoySetInformation reads index 1 and
			// expects ItineraryConvoyCT there, as the StaticConvoy attribute declares.
			_correlationTypes=new CorrelationType[] {new ItineraryAdvanceCT(), new ItineraryConvoyCT()};
			// One property-schema instance per property named in ActivationPredicate: ServiceName,
			// ServiceState and ServiceType.
			_prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceName=new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName();
			_prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceState=new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState();
			_prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceType=new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType();
			// A single predicate group, which StaticSubscriptionsInformation attaches to the
			// activating subscription.
			_predicates0=new PredicateGroup[] {new SendPipelineService.PredicateSet0_0()};
			
			// Order must match the ServicePorts attribute: DocumentProcessing (implements),
			// PublishingDirect (uses), FaultProcessing (uses). Each entry looks up its port field
			// by name with Instance|NonPublic reflection. GetField returns null when no such field
			// exists, so renaming a port field also means changing its string here and in
			// HashPort.
			_portInfo=new PortInfo[] {
				new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {XmlDocumentPortType.XmlDocument},typeof(global::ESB.Extensions.Services.SendPipelineService).GetField("DocumentProcessing", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic), Polarity.implements, false,HashHelper.HashPort(typeof(global::ESB.Extensions.Services.SendPipelineService), "DocumentProcessing"), null),
				new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {XmlDocumentPortType.XmlDocument},typeof(global::ESB.Extensions.Services.SendPipelineService).GetField("PublishingDirect", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic), Polarity.uses, false,HashHelper.HashPort(typeof(global::ESB.Extensions.Services.SendPipelineService), "PublishingDirect"), null),
				new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {FaultProcessingType.PostFault},typeof(global::ESB.Extensions.Services.SendPipelineService).GetField("FaultProcessing", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.NonPublic), Polarity.uses, false,HashHelper.HashPort(typeof(global::ESB.Extensions.Services.SendPipelineService), "FaultProcessing"), null),
			};
			
			// Each Location's first argument equals its position in the array, running 0 to 75,
			// and the progress arrays index into it by that position. Most GUIDs occur twice, once
			// with true and once with false, though several occur only with true. The third
			// argument matches the progress array that refers to it: segment 4's array uses only
			// entries 48 to 52, all of which carry 4.
			__staticEventLocations=new Microsoft.XLANGs.RuntimeTypes.Location[] {
				new global::Microsoft.XLANGs.RuntimeTypes.Location(0, "00000000-0000-0000-0000-000000000000", 1, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(1, "e73d2df2-7f46-4cec-b9f8-4f0140c45b2c", 1, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(2, "e73d2df2-7f46-4cec-b9f8-4f0140c45b2c", 1, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(3, "00000000-0000-0000-0000-000000000000", 1, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(4, "1fac51c5-cec1-491f-bbb4-04e936232923", 1, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(5, "00000000-0000-0000-0000-000000000000", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(6, "00000000-0000-0000-0000-000000000000", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(7, "1d468c94-8080-41b8-99d0-6a42da94346c", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(8, "1d468c94-8080-41b8-99d0-6a42da94346c", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(9, "a3183035-9243-47fc-b78b-602cd99aab8f", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(10, "a3183035-9243-47fc-b78b-602cd99aab8f", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(11, "434f9c11-00ee-4920-a892-3bde09b016f7", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(12, "3a9bfb93-b248-4f22-b224-bd5e37791905", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(13, "434f9c11-00ee-4920-a892-3bde09b016f7", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(14, "7875dc61-8ec4-47bc-ad76-51cd5e85d8ec", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(15, "7875dc61-8ec4-47bc-ad76-51cd5e85d8ec", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(16, "6eeebd9b-00e6-43d9-a2d8-cb3c7d02d175", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(17, "11791fe9-f969-4cff-a6ec-a61699966688", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(18, "11791fe9-f969-4cff-a6ec-a61699966688", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(19, "6eeebd9b-00e6-43d9-a2d8-cb3c7d02d175", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(20, "02c20274-afa3-43ac-93b2-ad7937b4ffbb", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(21, "02c20274-afa3-43ac-93b2-ad7937b4ffbb", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(22, "3a5c2a6a-5bc3-47ce-9ebe-e20971b8c799", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(23, "00000000-0000-0000-0000-000000000000", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(24, "00000000-0000-0000-0000-000000000000", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(25, "97920d87-3bf6-44ef-86f9-f27c3470fad7", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(26, "48ae31de-02aa-4ce9-bc18-c14273606f16", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(27, "767a56c4-0936-4413-b2c5-bc9d93b7ff7b", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(28, "767a56c4-0936-4413-b2c5-bc9d93b7ff7b", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(29, "75fdb16f-c1b1-4c2c-b6f6-0aa0a08057b4", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(30, "75fdb16f-c1b1-4c2c-b6f6-0aa0a08057b4", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(31, "7dce68d9-93b8-4e4f-9be7-7ce16b38d91c", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(32, "ca9ae6be-e05b-4740-bd3e-37503ca64cbc", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(33, "ca9ae6be-e05b-4740-bd3e-37503ca64cbc", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(34, "7dce68d9-93b8-4e4f-9be7-7ce16b38d91c", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(35, "64393a50-8fc0-41d2-8abc-8b91ba883a83", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(36, "3a57a1ef-b55d-4e6b-b0c1-458f8c14fdd7", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(37, "3a57a1ef-b55d-4e6b-b0c1-458f8c14fdd7", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(38, "64393a50-8fc0-41d2-8abc-8b91ba883a83", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(39, "20b8af8c-e14d-4b49-b9ac-2b188ddd3734", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(40, "20b8af8c-e14d-4b49-b9ac-2b188ddd3734", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(41, "92d5ca8a-8057-490f-bbdb-dffe062761f6", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(42, "9c40dbe0-21b0-4400-8594-0082f37c10e0", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(43, "bd12af70-675c-4879-9325-cd6783fa4332", 3, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(44, "bd12af70-675c-4879-9325-cd6783fa4332", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(45, "92d5ca8a-8057-490f-bbdb-dffe062761f6", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(46, "48ae31de-02aa-4ce9-bc18-c14273606f16", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(47, "97920d87-3bf6-44ef-86f9-f27c3470fad7", 3, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(48, "0b514ef2-3aa3-4d71-832c-3abea2b8fbbf", 4, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(49, "0b3f960a-f19c-4d41-a098-6b254e39106c", 4, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(50, "56acb8aa-7644-4f12-a597-48361d327368", 4, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(51, "0b3f960a-f19c-4d41-a098-6b254e39106c", 4, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(52, "0b514ef2-3aa3-4d71-832c-3abea2b8fbbf", 4, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(53, "3a5c2a6a-5bc3-47ce-9ebe-e20971b8c799", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(54, "ae52abf8-105e-4c87-ba0e-ff73ef5dae9f", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(55, "ae52abf8-105e-4c87-ba0e-ff73ef5dae9f", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(56, "b86aa8df-2dbe-4c60-b3df-7ebcad4fcf74", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(57, "4428468b-8c4b-4791-a83b-5e9103176918", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(58, "4428468b-8c4b-4791-a83b-5e9103176918", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(59, "b86aa8df-2dbe-4c60-b3df-7ebcad4fcf74", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(60, "8cc0f8a7-3bb1-4b84-b3cb-43c6cc9db604", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(61, "c390b4ad-b64d-4a2b-88ac-65188bbe7d39", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(62, "c390b4ad-b64d-4a2b-88ac-65188bbe7d39", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(63, "7ad9a4e7-9e6c-4f3c-82d9-1cd6b9d1aa53", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(64, "7ad9a4e7-9e6c-4f3c-82d9-1cd6b9d1aa53", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(65, "8cc0f8a7-3bb1-4b84-b3cb-43c6cc9db604", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(66, "5c5a0bde-c418-4e7a-9c0e-9377a540663f", 2, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(67, "5c5a0bde-c418-4e7a-9c0e-9377a540663f", 2, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(68, "12d3e262-f0f4-44c5-af07-6c1b9178b2bc", 5, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(69, "fe0d0d70-2c30-4439-844e-cc8ac304eec0", 5, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(70, "fe0d0d70-2c30-4439-844e-cc8ac304eec0", 5, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(71, "beaa2626-a355-41ba-8764-de5032d33aab", 5, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(72, "beaa2626-a355-41ba-8764-de5032d33aab", 5, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(73, "308a3ed9-395c-4589-934a-3c55e19203de", 5, true),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(74, "12d3e262-f0f4-44c5-af07-6c1b9178b2bc", 5, false),
				new global::Microsoft.XLANGs.RuntimeTypes.Location(75, "1fac51c5-cec1-491f-bbb4-04e936232923", 1, false),
            };
			
			// Each entry wraps one Operation value, cast from an integer.
			__staticEventData=new Microsoft.XLANGs.RuntimeTypes.EventData[] {
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)5),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)262145),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)16777217),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)524289),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)524290),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)129),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)4194305),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)130),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)65537),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)65538),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)285212673),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)65),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)33),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)268435457),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)268435458),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)34),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)66),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)285212674),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)2097153),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)2097154),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)16777218),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)1048577),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)131073),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)134217729),
				new global::Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation)6)
			};
			
			// Every entry in these arrays is an index into __staticEventLocations.
			__progressLocation0=new int[] {0, 0, 0, 3, 3};
			// Segment 1's map is the only one that reaches the last location, 75, which shares its
			// GUID with location 4 and carries false where location 4 carries true.
			__progressLocation1=new int[] {0, 0, 1, 1, 2, 2, 2, 2, 2, 2, 2, 4, 4, 4, 75, 3, 3, 3, 3};
			__progressLocation2=new int[] {7, 7, 7, 7, 7, 7, 7, 7, 8, 8, 8, 8, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 14, 14, 15, 15, 15, 15, 15, 15, 16, 16, 17, 17, 18, 18, 19, 20, 20, 21, 21, 22, 22, 22, 53, 54, 54, 55, 55, 56, 56, 56, 57, 57, 58, 59, 59, 59, 60, 60, 61, 61, 62, 60, 63, 63, 64, 65, 66, 66, 66, 67, 67, 67, 67};
			__progressLocation3= new int[] {25, 25, 25, 25, 25, 26, 26, 26, 27, 28, 29, 29, 30, 31, 31, 32, 32, 33, 33, 34, 35, 35, 36, 36, 37, 38, 26, 39, 40, 41, 41, 42, 42, 41, 43, 43, 44, 45, 26, 26, 46, 47, 47, 47, 47, 47, 47};
			// Worked example: segment 4 runs 48, 48, 49, 49, 50, 50, 51, 52, 52. It opens on
			// location 48 (true) and closes on 52 (false), which carry the same GUID, with 49/51
			// forming another such pair inside.
			__progressLocation4=new int[] {48, 48, 49, 49, 50, 50, 51, 52, 52};
			__progressLocation5=new int[] {68, 68, 69, 69, 70, 71, 71, 71, 72, 73, 73, 74, 74};
			// The outer index is the segment number, matching the order of the six Segment objects
			// built in ConstructorHelper.
			__progressLocations=new int[][] {__progressLocation0, __progressLocation1, __progressLocation2, __progressLocation3, __progressLocation4, __progressLocation5};
			
			// Holds one cached object built from a fixed Guid.
			_locations=new Microsoft.XLANGs.Core.CachedObject[] {
				new global::Microsoft.XLANGs.Core.CachedObject(new System.Guid(0x3d15b6dd, unchecked((short) 0xe3be), 0x48f6, 0xa5, 0x93, 0xa9, 0xca, 0x34, 0x26, 0x8c, 0x98))
			};
			
			// The last step, after every static table above has been assigned, with the service id
			// as key.
			CacheStaticState(_serviceId);
		}

	    #endregion

		#region Service Subscriptions

		// Two entries, both on port 0 (DocumentProcessing). The first carries _predicates0 and
		// true, matching the activating StaticSubscription. The second has null predicates and
		// false, matching the non-activating one.
		public static object[] StaticSubscriptionsInformation
		{
			get
			{
				// A new outer array is built on each read, but the PortInfo and predicate objects
				// inside are the shared statics.
				return new object[] {
				new object[] {_portInfo[0],0, _predicates0, 0, true},
				new object[] {_portInfo[0],0, null, 0, false},
				}
				;
				
			}
		}
		public static object[] StaticConvoySetInformation
		{
			get
			{
				// Uses ItineraryConvoyCT only, read from _correlationTypes[1].
				return new object[] {new CorrelationType[] {_correlationTypes[1]}};
			}
		}

		// Returns _symODXML unchanged.
		public override string odXml
		{
			get
			{
				return _symODXML;
			}
		}

		// Returns the static array itself, so writing into it would affect every instance and
		// StaticConvoySetInformation, which reads index 1.
		public override Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes
		{
			get
			{
				return _correlationTypes;
			}
		}

		// Per-instance storage for the convoy set ids, read and written by the base class through
		// this override.
		public override System.Guid[] ConvoySetGuids
		{
			get
			{
				return _convoySetIds;
			}
			set
			{
				_convoySetIds = value;
			}
		}

		#endregion

		#region Service Body

        // Returns __eventLocations, not the __staticEventLocations table filled in the static
        // constructor.
        public override Microsoft.XLANGs.RuntimeTypes.Location[] EventLocations
        {
            get
            {
                return __eventLocations;
            }
        }

        // Returns the shared jagged array from the static constructor, indexed first by segment,
        // then by step.
        public override int[][] ProgressLocations
        {
            get
            {
                return __progressLocations;
            }
        }

		// The method body is empty; its attribute declares eNone call compensation with empty name
		// lists.
		[Microsoft.XLANGs.BaseTypes.CallCompensation(EXLangSCallCompensationInfo.eNone, new string[] {}, new string[] {})]
		public static void __bodyProxy()
		{
		}

		#endregion

		#region Service Properties

		// Static access to the hashed service id, usable without an instance.
		public static Guid UUID
		{
			get
			{
				return _serviceId;
			}
		}

		// Instance view of the same id, so UUID and ServiceId always agree.
		public override Guid ServiceId
		{
			get
			{
				return UUID;
			}
		}


		#endregion
	}

}
