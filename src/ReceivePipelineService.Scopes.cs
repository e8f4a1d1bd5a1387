/*
 * Holds the scope objects of ReceivePipelineService and the resumable catch handler of its
 * TxItinerary scope. Each scope class reports an Index that matches its slot in _stateMgrs and
 * names its entry and exit segment in _segments. segment4 reads scopes 0 to 2 back from those
 * slots. When TxItinerary fails with an ordinary exception, its OnError arms segment 4, which
 * builds a fault message, sends it on the FaultProcessing port, fires tracking events around each
 * step and then terminates the instance with the exception text. The other scopes call Finally on
 * error and return false, and PredicateSet0_0 groups three equality predicates on itinerary
 * service properties.
 */
namespace ESB.Extensions.Services {
    using Microsoft.XLANGs.BaseTypes;
    
    
    internal sealed partial class ReceivePipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {

        /// <summary>
        /// This is the catch block of the TxItinerary scope, written as a resumable state machine.
        /// segment.Progress records how far it got, so after a dehydration, a debugger break or an event
        /// boundary it picks up at the same step and does not repeat earlier ones.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment4(Microsoft.XLANGs.Core.StopConditions stopOn) {
            // Slot 4 is the segment that OnError of __TxItinerary_2 resets and starts, so the
            // index here and the index there must stay the same.
            Microsoft.XLANGs.Core.Segment segment = this._segments[4];
            // This is the same state manager as itineraryScope (slot 2), used as the Context
            // against which PreProgressInc and PostProgressInc record progress.
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(this._stateMgrs[2]));
            __ReceivePipelineService_root_0 root = ((__ReceivePipelineService_root_0)(this._stateMgrs[0]));
            __ReceivePipelineService_1 serviceScope = ((__ReceivePipelineService_1)(this._stateMgrs[1]));
            __TxItinerary_2 itineraryScope = ((__TxItinerary_2)(this._stateMgrs[2]));
            // Progress is the step to resume at. For example, if an earlier call returned Debugger
            // after the step 1 event, Progress is 2 and execution starts in the step 2 block. Each
            // block ends by setting step to the next value, so one call can run many blocks in a
            // row.
            int step = segment.Progress;
            if (step == 0) {
                // Opens the catch handler of scope 2 on the base service; step 12 makes the
                // matching OnEndCatchHandler call.
                base.OnBeginCatchHandler(2);
                // PostProgressInc moves progress to 1 only after the begin notification has run.
                // If the update is refused, the method stops with InvalidCrdState.
                if (!this.PostProgressInc(segment, context, 1)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                step = 1;
            }
            if (step == 1) {
                // PreProgressInc moves progress before the step's work. A Debugger return after
                // the event therefore resumes at step 2 instead of firing event 70 a second time.
                if (!this.PreProgressInc(segment, context, 2)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                this.Tracker.FireEvent(__eventLocations[70], __eventData[16], this._stateMgrs[2].TrackDataStream);
                // While a debugger is attached, control goes back to the runtime after each
                // tracked shape; progress already points at the next step.
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 2;
            }
            if (step == 2) {
                if (!this.PreProgressInc(segment, context, 3)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                this.Tracker.FireEvent(__eventLocations[71], __eventData[11], this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 3;
            }
            if (step == 3) {
                global::ESB.Extensions.Services.FaultMsgType __local__fault__;
                // The new instance only serves as the typed target. The next line replaces it with
                // the fault returned by ExceptionMgmt.CreateFaultMessage, unwrapped into
                // FaultMsgType within itineraryScope.
                __local__fault__ = new global::ESB.Extensions.Services.FaultMsgType("FaultMessage", itineraryScope);
                __local__fault__ = ((global::ESB.Extensions.Services.FaultMsgType)(base.UnwrapMessageFromUserCode(global::Microsoft.Practices.ESB.ExceptionHandling.ExceptionMgmt.CreateFaultMessage(), itineraryScope, __local__fault__)));
                System.Diagnostics.Trace.WriteLine(">>> Fault msg has been created");
                // These four fields are constants, the same for every exception caught here. The
                // exception's own text reaches only the termination message in step 10.
                __local__fault__.Body.SetDistinguishedField("FaultCode", "2111");
                __local__fault__.Body.SetDistinguishedField("FaultDescription", "Exception while attempting to work with Itinerary Step");
                __local__fault__.Body.SetDistinguishedField("FailureCategory", "Routing Failure");
                __local__fault__.Body.SetDistinguishedField("FaultSeverity", Microsoft.Practices.ESB.ExceptionHandling.FaultSeverity.Critical);
                // Attaches the outer scope's InboundMessage to the fault so the payload being
                // processed travels with it. Both messages are wrapped for user code before the
                // call.
                global::Microsoft.Practices.ESB.ExceptionHandling.ExceptionMgmt.AddMessage(base.CreateMessageWrapperForUserCode(__local__fault__), base.CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
                // Any message already held in the scope variable is released before the new one is
                // stored and referenced. This keeps the scope at one reference to its current
                // FaultMessage.
                if (!((itineraryScope.__FaultMessage) == (null))) {
                    itineraryScope.UnrefMessage(itineraryScope.__FaultMessage);
                }
                itineraryScope.__FaultMessage = __local__fault__;
                itineraryScope.RefMessage(itineraryScope.__FaultMessage);
                // Construction is marked complete before PostProgressInc. Progress reaches 4 only
                // once the message is fully built and registered.
                itineraryScope.__FaultMessage.ConstructionCompleteEvent(true);
                if (!this.PostProgressInc(segment, context, 4)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                step = 4;
            }
            if (step == 4) {
                if (!this.PreProgressInc(segment, context, 5)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                Microsoft.XLANGs.RuntimeTypes.EventData __msgEvent1;
                // Tracks the end of the Construct shape with the finished fault message attached.
                __msgEvent1 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct);
                __msgEvent1.Messages.Add(itineraryScope.__FaultMessage);
                this.Tracker.FireEvent(__eventLocations[72], __msgEvent1, this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 5;
            }
            if (step == 5) {
                if (!this.PreProgressInc(segment, context, 6)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                this.Tracker.FireEvent(__eventLocations[73], __eventData[17], this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 6;
            }
            if (step == 6) {
                // If the long-running scope cannot enter pending commit yet, the method returns
                // LongTransaction with progress still at 6. The next call then repeats this check
                // before sending.
                if (!itineraryScope.PrepareToPendingCommit(segment)) {
                    return Microsoft.XLANGs.Core.StopConditions.LongTransaction;
                }
                if (!this.PostProgressInc(segment, context, 7)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                step = 7;
            }
            if (step == 7) {
                if (!this.PreProgressInc(segment, context, 8)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                // Sends the fault on operation 0 of the FaultProcessing port, with itineraryScope
                // as the owning context and no extra activity flags.
                this.FaultProcessing.SendMessage(0, itineraryScope.__FaultMessage, null, null, itineraryScope, segment, Microsoft.XLANGs.Core.ActivityFlags.None);
                // Progress is already 8 here. When the caller asked to stop at event boundaries,
                // the method returns right after the send and the next call continues with the
                // end-of-send event in step 8.
                if ((stopOn & Microsoft.XLANGs.Core.StopConditions.EventBoundary)
                            == Microsoft.XLANGs.Core.StopConditions.EventBoundary) {
                    return Microsoft.XLANGs.Core.StopConditions.EventBoundary;
                }
                step = 8;
            }
            if (step == 8) {
                if (!this.PreProgressInc(segment, context, 9)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                Microsoft.XLANGs.RuntimeTypes.EventData __event1;
                // The end-of-send event carries both the fault message and the port name, so the
                // tracked send can be tied to FaultProcessing.
                __event1 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.SendMessage);
                __event1.Messages.Add(itineraryScope.__FaultMessage);
                __event1.PortName = "FaultProcessing";
                this.Tracker.FireEvent(__eventLocations[74], __event1, this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 9;
            }
            if (step == 9) {
                if (!this.PreProgressInc(segment, context, 10)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                // Fires the last tracked event before termination; PreProgressInc has already set
                // progress to 10.
                this.Tracker.FireEvent(__eventLocations[75], __eventData[18], this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 10;
            }
            if (step == 10) {
                // __ex_0 casts the exception that OnError stored in __exv__. Its Message is
                // appended to the fixed prefix, so an exception whose Message is "Timeout" gives
                // that prefix followed directly by "Timeout".
                this.RequestTerminate(itineraryScope, ("An unexpected faulure occured during Resolution process : " + itineraryScope.__ex_0.Message));
                // After termination is requested, the segment is marked done. The stored exception
                // is then cleared through the __ex_0 setter, which nulls __exv__, and Completed is
                // returned from this block.
                segment.SegmentDone();
                if (!((itineraryScope) == (null))) {
                    itineraryScope.__ex_0 = null;
                }
                return Microsoft.XLANGs.Core.StopConditions.Completed;
            }
            // The step 11 and step 12 blocks run when Progress is 11 or 12 on entry. They fire
            // event 76, clear the stored exception and close the handler.
            if (step == 11) {
                if (!this.PreProgressInc(segment, context, 12)) {
                    return Microsoft.XLANGs.Core.StopConditions.InvalidCrdState;
                }
                this.Tracker.FireEvent(__eventLocations[76], __eventData[19], this._stateMgrs[2].TrackDataStream);
                if (base.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.Debugger;
                }
                step = 12;
            }
            if (step == 12) {
                itineraryScope.__exv__ = null;
                // The OnEndCatchHandler call pairs with the OnBeginCatchHandler call in step 0 for
                // the same scope number 2.
                base.OnEndCatchHandler(2, segment);
                segment.SegmentDone();
            }
            return Microsoft.XLANGs.Core.StopConditions.Completed;
        }

        /// <summary>
        /// Root scope at Index 0. Its entry and exit are both segment 0, and -1 means it has no
        /// compensation segment.
        /// </summary>
        [System.SerializableAttribute()]
        public class __ReceivePipelineService_root_0 : Microsoft.XLANGs.Core.ServiceContext {

            internal Microsoft.XLANGs.Core.SubscriptionWrapper __subWrapper0;

            public __ReceivePipelineService_root_0(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "ReceivePipelineService") {
            }

            public override int Index {
                get {
                    return 0;
                }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[0];
                }
            }

            public override Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[0];
                }
            }

            public override int CompensationSegment {
                get {
                    return -1;
                }
            }

            /// <summary>
            /// Runs Finally and returns false, so an error reaching the root scope is not turned
            /// into a catch handler here.
            /// </summary>
            public override bool OnError() {
                this.Finally();
                return false;
            }
        }

        /// <summary>
        /// Outer long-running scope at Index 1 that holds the instance's messages and itinerary
        /// state. segment4 takes InboundMessage from this scope, while it takes FaultMessage from
        /// the TxItinerary scope.
        /// </summary>
        [System.SerializableAttribute()]
        public class __ReceivePipelineService_1 : Microsoft.XLANGs.Core.LongRunningTransaction {

            [Microsoft.XLANGs.Core.UserVariableAttribute("InboundMessage")]
            public global::__messagetype_System_Xml_XmlDocument __InboundMessage;

            [Microsoft.XLANGs.Core.UserVariableAttribute("OutputMessage")]
            public global::__messagetype_System_Xml_XmlDocument __OutputMessage;

            [Microsoft.XLANGs.Core.UserVariableAttribute("FaultMessage")]
            internal global::ESB.Extensions.Services.FaultMsgType __FaultMessage;

            [Microsoft.XLANGs.Core.UserVariableAttribute("hasNextStep")]
            internal bool __hasNextStep;

            [Microsoft.XLANGs.Core.UserVariableAttribute("itinerary")]
            internal global::Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper __itinerary;

            [Microsoft.XLANGs.Core.UserVariableAttribute("itineraryStep")]
            internal global::Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper __itineraryStep;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolvers")]
            internal global::Microsoft.Practices.ESB.Itinerary.ResolverCollection __resolvers;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolver")]
            internal string __resolver;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal global::ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolution")]
            internal global::ESB.Extensions.Resolutions.ReceivePipelineServiceResolution __resolution;

            [Microsoft.XLANGs.Core.UserVariableAttribute("fromSecondResolver")]
            internal bool __fromSecondResolver;

            public __ReceivePipelineService_1(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "ReceivePipelineService") {
            }

            public override int Index {
                get {
                    return 1;
                }
            }

            /// <summary>
            /// Returning true for CombineParentCommit joins this scope's commit with its parent's;
            /// __TxItinerary_2 sets the same value.
            /// </summary>
            public override bool CombineParentCommit {
                get {
                    return true;
                }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[1];
                }
            }

            public override Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[1];
                }
            }

            public override int CompensationSegment {
                get {
                    return -1;
                }
            }

            /// <summary>
            /// Like the root, this scope runs Finally on error and returns false, so it has no
            /// handler of its own.
            /// </summary>
            public override bool OnError() {
                this.Finally();
                return false;
            }
        }

        /// <summary>
        /// TxItinerary scope at Index 2. It declares its own variables under several names also
        /// found in __ReceivePipelineService_1, plus newItineraryString1 and the caught-exception
        /// slot __exv__. segment4 writes FaultMessage on this scope.
        /// </summary>
        [System.SerializableAttribute()]
        public class __TxItinerary_2 : Microsoft.XLANGs.Core.LongRunningTransaction {

            [Microsoft.XLANGs.Core.UserVariableAttribute("FaultMessage")]
            internal global::ESB.Extensions.Services.FaultMsgType __FaultMessage;

            [Microsoft.XLANGs.Core.UserVariableAttribute("hasNextStep")]
            internal bool __hasNextStep;

            [Microsoft.XLANGs.Core.UserVariableAttribute("itinerary")]
            internal global::Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper __itinerary;

            [Microsoft.XLANGs.Core.UserVariableAttribute("itineraryStep")]
            internal global::Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper __itineraryStep;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolvers")]
            internal global::Microsoft.Practices.ESB.Itinerary.ResolverCollection __resolvers;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolver")]
            internal string __resolver;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal global::ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolution")]
            internal global::ESB.Extensions.Resolutions.ReceivePipelineServiceResolution __resolution;

            [Microsoft.XLANGs.Core.UserVariableAttribute("fromSecondResolver")]
            internal bool __fromSecondResolver;

            [Microsoft.XLANGs.Core.UserVariableAttribute("newItineraryString1")]
            internal string __newItineraryString1;

            /// <summary>
            /// Stores the caught exception as an object. __ex_0 provides typed access to it, and
            /// step 10 and step 12 of segment4 clear it.
            /// </summary>
            internal object __exv__;

            public __TxItinerary_2(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "TxItinerary") {
            }

            public override int Index {
                get {
                    return 2;
                }
            }

            public override bool CombineParentCommit {
                get {
                    return true;
                }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[2];
                }
            }

            public override Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[2];
                }
            }

            public override int CompensationSegment {
                get {
                    return -1;
                }
            }

            /// <summary>
            /// The exception is stored before it is classified, so segment4 can read it even though
            /// the handler runs later as its own segment.
            /// </summary>
            public override bool OnError() {
                this.__exv__ = this._exception;
                // A plain System.Exception passes both tests and is routed to segment 4. An
                // UnknownException or FaultReceiveException falls through to Finally and false.
                if (!((this.__exv__) is Microsoft.XLANGs.Core.UnknownException)) {
                    if ((!((this.__exv__) is Microsoft.XLANGs.Core.FaultReceiveException)
                                && ((this.__exv__) is System.Exception))) {
                        // Segment 4 is reset and marked as having its predecessor done, which
                        // starts segment4 above. The method then returns true, and the Finally
                        // path below is not taken.
                        Microsoft.XLANGs.Core.Segment p = this._service._segments[4];
                        p.Reset(1);
                        p.PredecessorDone(this._service);
                        return true;
                    }
                }
                this.Finally();
                return false;
            }

            /// <summary>
            /// The cast holds because OnError routes to segment 4 only when __exv__ is a
            /// System.Exception. Assigning null, as step 10 does, clears __exv__ as well.
            /// </summary>
            internal System.Exception __ex_0 {
                get {
                    return ((System.Exception)(this.__exv__));
                }
                set {
                    this.__exv__ = value;
                }
            }
        }

        /// <summary>
        /// Atomic scope at Index 3, named TxExecuteReceivePipeline, whose variables hold the
        /// pipeline output and resolution data. Its entry and exit are both segment 3.
        /// </summary>
        [System.SerializableAttribute()]
        public class __TxExecuteReceivePipeline_3 : Microsoft.XLANGs.Core.AtomicTransaction {

            [Microsoft.XLANGs.Core.UserVariableAttribute("OutputMessage")]
            public global::__messagetype_System_Xml_XmlDocument __OutputMessage;

            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal global::ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;

            /// <summary>
            /// NonSerialized excludes the pipeline output collection from the serialized scope
            /// state. Only the other variables of this scope are written out with it.
            /// </summary>
            [System.NonSerialized()]
            [Microsoft.XLANGs.Core.UserVariableAttribute("outputMessages")]
            internal global::Microsoft.XLANGs.Pipeline.ReceivePipelineOutputMessages __outputMessages;

            [Microsoft.XLANGs.Core.UserVariableAttribute("go")]
            internal global::ESB.Extensions.Resolutions.Go __go;

            [Microsoft.XLANGs.Core.UserVariableAttribute("newItineraryString2")]
            internal string __newItineraryString2;

            [Microsoft.XLANGs.Core.UserVariableAttribute("mergeBatchSequenceRequest")]
            internal global::ESB.Extensions.Resolutions.sp_MergeBatchSequence __mergeBatchSequenceRequest;

            public __TxExecuteReceivePipeline_3(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "TxExecuteReceivePipeline") {
                // Every instance of this atomic scope has retry and batching turned on, a Timeout
                // of 60 and Serializable isolation. Changing these alters how its transaction is
                // committed and retried.
                this.Retry = true;
                this.Batch = true;
                this.Timeout = 60;
                this.TranIsolationLevel = System.Data.IsolationLevel.Serializable;
            }

            public override int Index {
                get {
                    return 3;
                }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    return _service._segments[3];
                }
            }

            public override Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[3];
                }
            }

            public override int CompensationSegment {
                get {
                    return -1;
                }
            }

            /// <summary>
            /// Errors in the atomic scope run Finally and return false, the same as the root and
            /// the outer scope.
            /// </summary>
            public override bool OnError() {
                this.Finally();
                return false;
            }
        }

        /// <summary>
        /// Groups the subscription conditions that a message's itinerary properties must match for
        /// this service.
        /// </summary>
        private sealed class PredicateSet0_0 : Microsoft.XLANGs.Core.PredicateGroup {

            public PredicateSet0_0() : 
                    base(3) {
                // Each entry is a fully specified equality test against a fixed string:
                // ServiceName equals "ReceivePipelineService", ServiceState equals "Pending" and
                // ServiceType equals "Orchestration".
                this.Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(global::ESB.Extensions.Services.ReceivePipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceName, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "ReceivePipelineService"));
                this.Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(global::ESB.Extensions.Services.ReceivePipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceState, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "Pending"));
                this.Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(global::ESB.Extensions.Services.ReceivePipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceType, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "Orchestration"));
            }
        }
    }
}
