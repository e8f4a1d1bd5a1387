/*
 * Defines an orchestration service on the BizTalk XLANG engine that is activated by messages on
 * the DocumentProcessing port and can also use a FaultProcessing port. The static constructor
 * builds the type-wide tables once, then caches that state under the service id. Those tables are
 * the port descriptions, the activation predicate group, a service id hashed from the type, and
 * the event and progress location tables. Each instance constructor runs ConstructorHelper, which
 * wires five segment methods and a root state manager. segment0 then runs the instance as a
 * resumable switch on its progress: it creates the ports, starts scope 1 and returns Blocked, and
 * on a later call it cleans up, commits and reports completion.
 */
namespace ESB.Extensions.Services
{
  using System;
  using System.Collections;
  using System.Xml;
  using System.Web.Services;
  using System.Web.Services.Protocols;
  using Microsoft.XLANGs.BaseTypes;
  using Microsoft.XLANGs.Core;
  using Microsoft.XLANGs.RuntimeTypes;
  using Microsoft.BizTalk.XLANGs.BTXEngine;
  
  internal sealed partial class ReceivePipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService
  {
    /// <summary>
    /// Empty method whose attribute carries an eNone compensation setting with two empty string
    /// lists.
    /// </summary>
    [Microsoft.XLANGs.BaseTypes.CallCompensation(Microsoft.XLANGs.BaseTypes.EXLangSCallCompensationInfo.eNone, new System.String[] {
        }, new System.String[] {
        })]
    public static void __bodyProxy()
    {
    }
    
    /// <summary>
    /// Type-wide identifier assigned once in the static constructor from a hash of this type.
    /// ServiceId forwards to it, so every instance reports the same value.
    /// </summary>
    public static System.Guid UUID
    {
      get
      {
        return _serviceId;
      }
    }
    
    public override System.Guid ServiceId
    {
      get
      {
        return UUID;
      }
    }
    
    /// <summary>
    /// Backing store set from outside. segment0 reads element 0 to build the activation
    /// subscription, so it must hold at least one Guid before segment0 runs.
    /// </summary>
    protected override System.Guid[] ActivationSubGuids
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
    
    /// <summary>
    /// Returns the single object created in the static constructor, shared by all instances rather
    /// than one per instance.
    /// </summary>
    protected override object StaleStateLock
    {
      get
      {
        return _lockIdentity;
      }
    }
    
    /// <summary>
    /// Always true, consistent with the activation subscription built in segment0 and the entry in
    /// StaticSubscriptionsInformation.
    /// </summary>
    protected override bool HasActivation
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Runs once per type before first use. Every table it fills is shared by all instances, so
    /// editing one here changes what every instance sees.
    /// </summary>
    static ReceivePipelineService()
    {
      __access = Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal;
      __execable = false;
      // Left null, so CorrelationTypes returns null rather than an empty array.
      _correlationTypes = null;
      _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceName = new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName();
      _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceState = new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState();
      _prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceType = new Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType();
      // One predicate group holding one set. StaticSubscriptionsInformation hands this group out
      // together with port 0.
      _predicates0 = new PredicateGroup[1];
      _predicates0[0] = new PredicateSet0_0();
      _portInfo = new PortInfo[2];
      // Port 0 implements the single XmlDocument operation. The name string is looked up by
      // reflection as a non-public instance field and is also fed to HashPort. Renaming the
      // DocumentProcessing field without updating both strings makes GetField return null.
      _portInfo[0] = new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {
            XmlDocumentPortType.XmlDocument}, typeof(ReceivePipelineService).GetField("DocumentProcessing", (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)), Microsoft.XLANGs.BaseTypes.Polarity.implements, false, HashHelper.HashPort(typeof(ReceivePipelineService), "DocumentProcessing"), null);
      // Port 1 uses PostFault, the opposite polarity to port 0. The same name-matching rule
      // applies to the FaultProcessing field.
      _portInfo[1] = new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {
            FaultProcessingType.PostFault}, typeof(ReceivePipelineService).GetField("FaultProcessing", (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)), Microsoft.XLANGs.BaseTypes.Polarity.uses, false, HashHelper.HashPort(typeof(ReceivePipelineService), "FaultProcessing"), null);
      // Derived only from the type, so the id is the same for every instance of this class.
      _serviceId = HashHelper.HashServiceType(typeof(ReceivePipelineService));
      // 78 entries whose first value equals their own index, 0 through 0x4D, with a third value
      // between 1 and 4. Most identifiers occur in exactly two entries: one flagged true and a
      // later one flagged false.
      __eventLocations = new Microsoft.XLANGs.RuntimeTypes.Location[78] {
          new Location(0x00000000, "00000000-0000-0000-0000-000000000000", 1, true),
          new Location(0x00000001, "7f876254-e059-4783-8615-d577d596b512", 1, true),
          new Location(0x00000002, "7f876254-e059-4783-8615-d577d596b512", 1, false),
          new Location(0x00000003, "00000000-0000-0000-0000-000000000000", 1, false),
          new Location(0x00000004, "5b7bf5e6-1b96-4a86-8ec7-ded99a09d7d5", 1, true),
          new Location(0x00000005, "00000000-0000-0000-0000-000000000000", 2, true),
          new Location(0x00000006, "00000000-0000-0000-0000-000000000000", 2, false),
          new Location(0x00000007, "d7a5552f-e6f2-4b4e-8936-cf79303149d8", 2, true),
          new Location(0x00000008, "d7a5552f-e6f2-4b4e-8936-cf79303149d8", 2, false),
          new Location(0x00000009, "0fd2e58b-3497-44aa-b325-4f38e79bd15f", 2, true),
          new Location(0x0000000A, "0fd2e58b-3497-44aa-b325-4f38e79bd15f", 2, false),
          new Location(0x0000000B, "4f3e3f65-16d0-404e-b795-86b2250ab443", 2, true),
          new Location(0x0000000C, "bf0a0f99-f0ef-4ee6-a5ae-6bbc2fb07e43", 2, true),
          new Location(0x0000000D, "bf0a0f99-f0ef-4ee6-a5ae-6bbc2fb07e43", 2, false),
          new Location(0x0000000E, "7c30575c-6b5d-42fe-9ad1-85eb6d9766cd", 2, true),
          new Location(0x0000000F, "be2b906a-2a39-4ec0-86ad-768574610e3a", 2, true),
          new Location(0x00000010, "be2b906a-2a39-4ec0-86ad-768574610e3a", 2, false),
          new Location(0x00000011, "7c30575c-6b5d-42fe-9ad1-85eb6d9766cd", 2, false),
          new Location(0x00000012, "dfbc7a4f-51f6-419e-a712-b8a3031fd134", 2, true),
          new Location(0x00000013, "00000000-0000-0000-0000-000000000000", 3, true),
          new Location(0x00000014, "00000000-0000-0000-0000-000000000000", 3, false),
          new Location(0x00000015, "2660d656-8b1e-40ac-9f6a-dc482482587a", 3, true),
          new Location(0x00000016, "6c97eed1-c32a-4291-a60d-c0e5075bc4d3", 3, true),
          new Location(0x00000017, "6c97eed1-c32a-4291-a60d-c0e5075bc4d3", 3, false),
          new Location(0x00000018, "2660d656-8b1e-40ac-9f6a-dc482482587a", 3, false),
          new Location(0x00000019, "5cc8c8b2-6983-4cef-8114-b08c35f9368e", 3, true),
          new Location(0x0000001A, "89f1832e-2fef-434b-becc-4f21fdc43e2a", 3, true),
          new Location(0x0000001B, "89f1832e-2fef-434b-becc-4f21fdc43e2a", 3, false),
          new Location(0x0000001C, "bec874fb-198f-46dc-9f1f-f8cf0dcd1976", 3, true),
          new Location(0x0000001D, "bec874fb-198f-46dc-9f1f-f8cf0dcd1976", 3, false),
          new Location(0x0000001E, "5cc8c8b2-6983-4cef-8114-b08c35f9368e", 3, false),
          new Location(0x0000001F, "c9309524-fe45-44f5-911d-ad25fab0af0e", 3, true),
          new Location(0x00000020, "7947c477-46e0-4032-990f-71c666bf2eb4", 3, true),
          new Location(0x00000021, "7947c477-46e0-4032-990f-71c666bf2eb4", 3, false),
          new Location(0x00000022, "b5c6e179-0261-41ca-9d69-be0afd77182c", 3, true),
          new Location(0x00000023, "b5c6e179-0261-41ca-9d69-be0afd77182c", 3, false),
          new Location(0x00000024, "c9309524-fe45-44f5-911d-ad25fab0af0e", 3, false),
          new Location(0x00000025, "f0a9e314-f9d7-41ba-b916-d792ecf24683", 3, true),
          new Location(0x00000026, "f0a9e314-f9d7-41ba-b916-d792ecf24683", 3, false),
          new Location(0x00000027, "049dd6be-e43c-4c2c-bc3f-b1997a19595b", 3, true),
          new Location(0x00000028, "da1bcaaf-4703-4f53-8b19-ada7bfbd194b", 3, true),
          new Location(0x00000029, "da1bcaaf-4703-4f53-8b19-ada7bfbd194b", 3, false),
          new Location(0x0000002A, "884757c0-ee75-43f9-99f9-8501c68fe85a", 3, true),
          new Location(0x0000002B, "7b20e0a0-9791-4ef4-ae69-2af67fcf77d7", 3, true),
          new Location(0x0000002C, "7b20e0a0-9791-4ef4-ae69-2af67fcf77d7", 3, false),
          new Location(0x0000002D, "884757c0-ee75-43f9-99f9-8501c68fe85a", 3, false),
          new Location(0x0000002E, "c1090042-649e-4f2b-bc33-936ffd824e80", 3, true),
          new Location(0x0000002F, "90dd0245-7526-4a2c-b67f-e57714e92e2a", 3, true),
          new Location(0x00000030, "90dd0245-7526-4a2c-b67f-e57714e92e2a", 3, false),
          new Location(0x00000031, "c615c099-a9f9-41a1-bd2c-cc4ff45dd395", 3, true),
          new Location(0x00000032, "c615c099-a9f9-41a1-bd2c-cc4ff45dd395", 3, false),
          new Location(0x00000033, "e87e9631-cac7-4fb6-a009-7d456484908a", 3, true),
          new Location(0x00000034, "e87e9631-cac7-4fb6-a009-7d456484908a", 3, false),
          new Location(0x00000035, "c1090042-649e-4f2b-bc33-936ffd824e80", 3, false),
          new Location(0x00000036, "bc25ee06-c6ac-49de-8e8a-65fd3ed03d84", 3, true),
          new Location(0x00000037, "1f330f1d-c91e-47ca-9d25-f5a229b009be", 3, true),
          new Location(0x00000038, "1f330f1d-c91e-47ca-9d25-f5a229b009be", 3, false),
          new Location(0x00000039, "65b2e37d-16a6-4869-a59c-6541edbc24c9", 3, true),
          new Location(0x0000003A, "65b2e37d-16a6-4869-a59c-6541edbc24c9", 3, false),
          new Location(0x0000003B, "bc25ee06-c6ac-49de-8e8a-65fd3ed03d84", 3, false),
          new Location(0x0000003C, "c887a0ea-d98b-46bb-9057-ac5844a6c228", 3, true),
          new Location(0x0000003D, "a100e387-ab89-4660-b954-050c192d1616", 3, true),
          new Location(0x0000003E, "a100e387-ab89-4660-b954-050c192d1616", 3, false),
          new Location(0x0000003F, "2feaf0be-0e87-40ab-8257-14c650c7818a", 3, true),
          new Location(0x00000040, "2feaf0be-0e87-40ab-8257-14c650c7818a", 3, false),
          new Location(0x00000041, "c887a0ea-d98b-46bb-9057-ac5844a6c228", 3, false),
          new Location(0x00000042, "049dd6be-e43c-4c2c-bc3f-b1997a19595b", 3, false),
          new Location(0x00000043, "dfbc7a4f-51f6-419e-a712-b8a3031fd134", 2, false),
          new Location(0x00000044, "63af0399-26bc-4d43-bb2a-84092f51c314", 2, true),
          new Location(0x00000045, "4f3e3f65-16d0-404e-b795-86b2250ab443", 2, false),
          new Location(0x00000046, "4dc6bc80-d5d4-48b5-b339-6fecb43a9383", 4, true),
          new Location(0x00000047, "9623ca64-83af-4402-b6dd-9461f84e355d", 4, true),
          new Location(0x00000048, "9623ca64-83af-4402-b6dd-9461f84e355d", 4, false),
          new Location(0x00000049, "a5f47e6a-4115-4e13-99e2-bcd7218102cf", 4, true),
          new Location(0x0000004A, "a5f47e6a-4115-4e13-99e2-bcd7218102cf", 4, false),
          new Location(0x0000004B, "50af0715-bf56-4025-86e2-0f1e45c8fecd", 4, true),
          new Location(0x0000004C, "4dc6bc80-d5d4-48b5-b339-6fecb43a9383", 4, false),
          new Location(0x0000004D, "5b7bf5e6-1b96-4a86-8ec7-ded99a09d7d5", 1, false)};
      // Fixed table of 21 event descriptors, each built from an Operation value given as a literal
      // and shared by all instances.
      __eventData = new Microsoft.XLANGs.RuntimeTypes.EventData[21] {
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000005),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00040001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x01000001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00080001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00080002),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000081),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000082),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00010001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00010002),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x11000001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000041),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00100001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000042),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x11000002),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x01000002),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00400001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00200001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00020001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x08000001),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00200002),
          new EventData((Microsoft.XLANGs.RuntimeTypes.Operation)0x00000006)};
      // One slot for each progress case of segment0, cases 0 to 4. Only cases 3 and 4 hold a
      // nonzero value, 3, and the rest stay 0.
      __progressLocation0 = new int[5];
      __progressLocation0[3] = 3;
      __progressLocation0[4] = 3;
      // Every value in this array and in the following per-segment arrays lies in 0 to 77, inside
      // the index range of the 78-entry __eventLocations table.
      __progressLocation1 = new int[21] {
          0,
          0,
          1,
          1,
          2,
          2,
          2,
          2,
          2,
          2,
          2,
          2,
          2,
          4,
          4,
          4,
          77,
          3,
          3,
          3,
          3};
      __progressLocation2 = new int[] {
          7,
          7,
          7,
          7,
          8,
          8,
          8,
          8,
          8,
          8,
          9,
          9,
          10,
          10,
          11,
          11,
          12,
          12,
          13,
          13,
          13,
          13,
          13,
          14,
          14,
          15,
          15,
          16,
          16,
          17,
          18,
          18,
          18,
          67,
          11,
          68,
          68,
          69,
          69,
          69,
          69};
      __progressLocation3 = new int[] {
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          21,
          22,
          22,
          23,
          23,
          24,
          25,
          25,
          26,
          26,
          27,
          28,
          28,
          29,
          29,
          30,
          31,
          31,
          32,
          32,
          33,
          34,
          34,
          35,
          35,
          36,
          37,
          37,
          38,
          39,
          39,
          39,
          40,
          40,
          41,
          42,
          42,
          43,
          43,
          44,
          44,
          44,
          45,
          46,
          46,
          47,
          47,
          48,
          48,
          46,
          46,
          46,
          49,
          49,
          50,
          50,
          50,
          51,
          51,
          52,
          52,
          52,
          53,
          54,
          54,
          55,
          55,
          56,
          57,
          57,
          58,
          58,
          59,
          60,
          60,
          61,
          61,
          62,
          63,
          63,
          64,
          64,
          65,
          66,
          66,
          66,
          66,
          66,
          66};
      __progressLocation4 = new int[13] {
          70,
          70,
          71,
          71,
          72,
          73,
          73,
          73,
          74,
          75,
          75,
          76,
          76};
      // Five arrays, the same count as the segments built in ConstructorHelper.
      // __progressLocation0 has exactly one slot per case of segment0.
      __progressLocations = new int[5][];
      __progressLocations[0] = __progressLocation0;
      __progressLocations[1] = __progressLocation1;
      __progressLocations[2] = __progressLocation2;
      __progressLocations[3] = __progressLocation3;
      __progressLocations[4] = __progressLocation4;
      // Lock object returned by StaleStateLock, so one object serves all instances.
      _lockIdentity = new object();
      // Called last, after every static table above has been assigned.
      CacheStaticState(_serviceId);
    }
    
    /// <summary>
    /// Shared by both instance constructors, so either way of creating an instance gets identical
    /// segment and state-manager wiring.
    /// </summary>
    private void ConstructorHelper()
    {
      // Five segments, each bound to its own segmentN method. segment0 is the entry point whose
      // switch appears below.
      this._segments = new Microsoft.XLANGs.Core.Segment[5] {
          new Segment(new Segment.SegmentCode(this.segment0), 0, 0, 0),
          new Segment(new Segment.SegmentCode(this.segment1), 1, 1, 1),
          new Segment(new Segment.SegmentCode(this.segment2), 1, 2, 2),
          new Segment(new Segment.SegmentCode(this.segment3), 1, 3, 3),
          new Segment(new Segment.SegmentCode(this.segment4), 1, 2, 4)};
      base._Locks = 8;
      // The root state manager goes into slot 0 of _stateMgrs. segment0 casts that slot back to
      // both Context and __ReceivePipelineService_root_0.
      _rootContext = new __ReceivePipelineService_root_0(this);
      // Four slots, of which only slot 0 is filled now. segment0 fills slot 1 when it creates
      // scope 1, and slots 2 and 3 stay null here.
      _stateMgrs = new Microsoft.XLANGs.Core.IStateManager[4] {
          _rootContext,
          null,
          null,
          null};
      // Called last, once segments and state managers are in place.
      this.FinalConstruct();
    }
    internal bool IsExeced = false;
    
    /// <summary>
    /// Constructor taking a session and tracker, as opposed to the parent-based one below.
    /// </summary>
    public ReceivePipelineService(Guid instanceId, Microsoft.BizTalk.XLANGs.BTXEngine.BTXSession session, Microsoft.BizTalk.XLANGs.BTXEngine.BTXEvents tracker) : 
            base(instanceId, session, "ReceivePipelineService", tracker)
    {
      this.ConstructorHelper();
    }
    
    /// <summary>
    /// Constructor for an instance created under a parent service with a call index. Both
    /// constructors end in ConstructorHelper.
    /// </summary>
    public ReceivePipelineService(int callIndex, Guid instanceId, Microsoft.BizTalk.XLANGs.BTXEngine.BTXService parent) : 
            base(callIndex, instanceId, parent, "ReceivePipelineService")
    {
      this.ConstructorHelper();
    }
    
    public override string odXml
    {
      get
      {
        return _symODXML;
      }
    }
    
    /// <summary>
    /// Returns the null set in the static constructor, so callers must handle null.
    /// </summary>
    public override Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes
    {
      get
      {
        return _correlationTypes;
      }
    }
    
    public override Guid[] ConvoySetGuids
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
    
    /// <summary>
    /// Always null, so no convoy data is supplied at type level.
    /// </summary>
    public static object[] StaticConvoySetInformation
    {
      get
      {
        return null;
      }
    }
    
    public override Microsoft.XLANGs.Core.PortInfo[] PortInformation
    {
      get
      {
        return _portInfo;
      }
    }
    
    /// <summary>
    /// Builds a new Hashtable on each read, keyed by port name. If both ports ever shared a name,
    /// port 1 would overwrite port 0.
    /// </summary>
    public static Hashtable PortsInformation
    {
      get
      {
        Hashtable hashtable = new Hashtable();
        hashtable[_portInfo[0].Name] = _portInfo[0];
        hashtable[_portInfo[1].Name] = _portInfo[1];
        return hashtable;
      }
    }
    
    /// <summary>
    /// Returns a fresh empty array on each call, as CalledServicesTypes below also does.
    /// </summary>
    public static Type[] InvokedServicesTypes
    {
      get
      {
        return new Type[0];
      }
    }
    
    public static Type[] CalledServicesTypes
    {
      get
      {
        return new Type[0];
      }
    }
    
    /// <summary>
    /// Lists four service types in a fresh array on each call.
    /// </summary>
    public static Type[] ExecedServicesTypes
    {
      get
      {
        return new Type[4] {
            typeof(AdvanceItinerary),
            typeof(InitializeItinerary),
            typeof(PublishGoMsg),
            typeof(RegisterBatch)};
      }
    }
    
    /// <summary>
    /// A single subscription entry that pairs port 0 with _predicates0. The other three values are
    /// passed as literals.
    /// </summary>
    public static object[] StaticSubscriptionsInformation
    {
      get
      {
        return new object[] {
          new object[] {
            ReceivePipelineService._portInfo[0],
            0,
            ReceivePipelineService._predicates0,
            -1,
            true}};
      }
    }
    
    public override Location[] EventLocations
    {
      get
      {
        return __eventLocations;
      }
    }
    
    public override int[][] ProgressLocations
    {
      get
      {
        return __progressLocations;
      }
    }
    
    /// <summary>
    /// Resumable state machine. The switch starts at __segment.Progress, and each case records the
    /// next case number through PostProgressInc before moving on. A later call resumes from
    /// whichever case was last recorded.
    /// </summary>
    public Microsoft.XLANGs.Core.StopConditions segment0(Microsoft.XLANGs.Core.StopConditions stopOn)
    {
      Segment __segment = this._segments[0];
      // Both this line and the next view the same slot 0 object, one as a Context and one as the
      // root type.
      Context __context = ((Context)(this._stateMgrs[0]));
      __ReceivePipelineService_root_0 __call0_root = ((__ReceivePipelineService_root_0)(this._stateMgrs[0]));
      // Read at entry so that a call resuming at case 3 or 4 gets the scope stored in case 1. On a
      // first run this slot is still null, and case 1 replaces it.
      __ReceivePipelineService_1 __scope1_root = ((__ReceivePipelineService_1)(this._stateMgrs[1]));
      switch (__segment.Progress)
      {
        case 0:
        
          // Ports are created with indices 0 and 1, matching their slots in _portInfo.
          this.DocumentProcessing = new XmlDocumentPortType(0, this);
          this.FaultProcessing = new FaultProcessingType(1, this);
          __context.PrologueCompleted = true;
          // Reads ActivationSubGuids[0], so an empty array throws IndexOutOfRangeException here.
          __call0_root.__subWrapper0 = new Microsoft.XLANGs.Core.SubscriptionWrapper(this.ActivationSubGuids[0], this.DocumentProcessing, this);
          // If recording progress fails, the method returns stop code 512 without running later
          // cases. Every later step uses the same pattern.
          if (!(this.PostProgressInc(__segment, __context, 1)))
          {
            return (StopConditions)512;
          }
          // Only this first step honours a pause request. Progress is already 1 at this point, so
          // a paused instance resumes at case 1.
          if (((stopOn & StopConditions.Paused)
                    != 0))
          {
            return StopConditions.Paused;
          }
          goto case 1;
        case 1:
          
          __scope1_root = new __ReceivePipelineService_1(this);
          // Stored before progress advances, so a resumed call finds the scope in _stateMgrs[1].
          this._stateMgrs[1] = __scope1_root;
          if (!(this.PostProgressInc(__segment, __context, 2)))
          {
            return (StopConditions)512;
          }
          goto case 2;
        case 2:
          
          // Starts scope 1, moves progress to 3 and returns Blocked, so the rest runs on a later
          // call.
          __call0_root.StartContext(__segment, __scope1_root);
          if (!(this.PostProgressInc(__segment, __context, 3)))
          {
            return (StopConditions)512;
          }
          return StopConditions.Blocked;
        case 3:
          
          // Returns Blocked without advancing progress when the root is not ready to commit, so
          // the next call retries case 3.
          if (!(__call0_root.CleanupAndPrepareToCommit(__segment)))
          {
            return StopConditions.Blocked;
          }
          if (!(this.PostProgressInc(__segment, __context, 4)))
          {
            return (StopConditions)512;
          }
          goto case 4;
        case 4:
          
          // Runs in a fixed order: scope 1's Finally, then ServiceDone on the root context, then
          // OnCommit. After that the break falls through to Completed.
          __scope1_root.Finally();
          base.ServiceDone(__segment, (Context)this._stateMgrs[0]);
          __call0_root.OnCommit();
          break;
        // Any progress past 4 means the work is already done, so Completed is reported with no
        // side effects.
        default:
          
          return StopConditions.Completed;
      }
      return StopConditions.Completed;
    }
  }

}
