/*
 * Holds the per-scope state and error routing for an XLANG service, plus the catch handler for the
 * TxItinerary scope and one subscription predicate group. Each nested scope class reports an Index
 * equal to its slot in _stateMgrs: root 0, service body 1, TxItinerary 2, TxBatch 3. Each also
 * uses the _segments entry with that number as both its initial and final segment. When
 * TxItinerary fails with an ordinary exception, its OnError stores the exception and starts
 * segment 5. segment5 then builds a fault message carrying the inbound message, sends it on
 * FaultProcessing and requests termination with the exception text, while TxBatch routes a
 * TimeoutException to segment 4 in the same way. Defining TRACE here keeps the
 * System.Diagnostics.Trace.WriteLine call in segment5 compiled in.
 */
#define TRACE

namespace ESB.Extensions.Services {
    using System;
    
    
    internal sealed partial class SendPipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {

        /// <summary>
        /// Outermost scope of SendPipelineService; it declares no user variables and routes no
        /// exception type to a handler, so any error reaching it runs Finally and returns false.
        /// </summary>
        [System.Serializable]
        public class __SendPipelineService_root_0 : Microsoft.XLANGs.Core.ServiceContext {
            
            internal Microsoft.XLANGs.Core.SubscriptionWrapper __subWrapper0 = null;
            
            internal Microsoft.XLANGs.Core.SubscriptionWrapper __subWrapper1 = null;

            public __SendPipelineService_root_0(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "SendPipelineService") {
            }

            /// <summary>
            /// Index 0 matches the slot that segment5 reads from _stateMgrs[0] and casts to this
            /// type.
            /// </summary>
            public override int Index {
                get {
                    return 0;
                }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment {
                get {
                    // Initial and final segment are both _segments[0], so this scope's work starts
                    // and ends in that one segment.
                    return _service._segments[0];
                }
            }

            public override Microsoft.XLANGs.Core.Segment FinalSegment {
                get {
                    return _service._segments[0];
                }
            }
            
            /// <summary>
            /// -1 is not a valid index into _segments, so no compensation segment is named; every
            /// scope in this file returns the same value.
            /// </summary>
            public override int CompensationSegment {
                get {
                    return -1;
                }
            }
            
            public override bool OnError() {
                Finally();
                return false;
            }
        }
        
        /// <summary>
        /// Scope for the service body, slot 1 in _stateMgrs, holding the messages, correlations and
        /// itinerary variables; segment5 reads __InboundMessage from here to attach to the fault
        /// message.
        /// </summary>
        [System.Serializable]
        public class __SendPipelineService_1 : Microsoft.XLANGs.Core.LongRunningTransaction {
            
            /// <summary>
            /// UserVariableAttribute ties each field to the variable name in its string;
            /// TxItinerary and TxBatch declare fields with the same names, which are separate per
            /// scope instance.
            /// </summary>
            [Microsoft.XLANGs.Core.UserVariableAttribute("InboundMessage")]
            public __messagetype_System_Xml_XmlDocument __InboundMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("OutboundMessage")]
            public __messagetype_System_Xml_XmlDocument __OutboundMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("FaultMessage")]
            internal FaultMsgType __FaultMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("ItineraryAdvanceCS")]
            internal Microsoft.XLANGs.Core.Correlation __ItineraryAdvanceCS;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("ConvoyCS")]
            internal Microsoft.XLANGs.Core.Correlation __ConvoyCS;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolvers")]
            internal Microsoft.Practices.ESB.Itinerary.ResolverCollection __resolvers;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolver")]
            internal string __resolver;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("itineraryStep")]
            internal Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper __itineraryStep;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("itinerary")]
            internal Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper __itinerary;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("inputMessages")]
            internal Microsoft.XLANGs.Pipeline.SendPipelineInputMessages __inputMessages;

            public __SendPipelineService_1(Microsoft.XLANGs.Core.Service svc) : 
                    base(svc, "SendPipelineService") {
            }

            public override int Index {
                get {
                    return 1;
                }
            }

            /// <summary>
            /// Returns true here and in TxItinerary, while TxBatch keeps the base value because it
            /// does not override it.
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
            /// No exception type is routed to a handler segment here, unlike TxItinerary and
            /// TxBatch: every error runs Finally and returns false.
            /// </summary>
            public override bool OnError() {
                Finally();
                return false;
            }
        }
        
        /// <summary>
        /// TxItinerary scope, slot 2 in _stateMgrs; segment5 reads its caught exception and writes
        /// its FaultMessage, and _stateMgrs[2] also serves as the context for segment5's progress.
        /// </summary>
        [System.Serializable]
        public class __TxItinerary_2 : Microsoft.XLANGs.Core.LongRunningTransaction {
            
            /// <summary>
            /// Holds the exception captured in OnError so the catch handler can read it through
            /// __ex_0; segment5 sets it back to null on both of its exits.
            /// </summary>
            internal object __exv__ = null;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("OutboundMessage")]
            public __messagetype_System_Xml_XmlDocument __OutboundMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("FaultMessage")]
            internal FaultMsgType __FaultMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolvers")]
            internal Microsoft.Practices.ESB.Itinerary.ResolverCollection __resolvers;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolver")]
            internal string __resolver;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("itineraryStep")]
            internal Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper __itineraryStep;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("itinerary")]
            internal Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper __itinerary;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("inputMessages")]
            internal Microsoft.XLANGs.Pipeline.SendPipelineInputMessages __inputMessages;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("newItineraryString")]
            internal string __newItineraryString;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("msgList")]
            internal ESB.Extensions.Components.XLANGMessageList __msgList;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("isLastMessageInBatch")]
            internal bool __isLastMessageInBatch;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("sortedMsgs")]
            internal ESB.Extensions.Components.XLANGMessageEnumerator __sortedMsgs;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolution")]
            internal ESB.Extensions.Resolutions.SendPipelineServiceResolution __resolution;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("batchId")]
            internal string __batchId;

            /// <summary>
            /// The base receives the scope name TxItinerary, while the two outer scopes pass
            /// SendPipelineService.
            /// </summary>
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
            /// Example: an InvalidOperationException is not an UnknownException, the
            /// FaultReceiveException cast gives null, and it is a System.Exception, so segment 5 is
            /// reset, signalled through PredecessorDone and true is returned; a
            /// FaultReceiveException or UnknownException skips that branch and gets Finally and
            /// false.
            /// </summary>
            public override bool OnError() {
                // _exception is copied before any test so the stored value is still there for
                // segment5 after OnError returns true.
                __exv__ = _exception;
                if (!(__exv__ is Microsoft.XLANGs.Core.UnknownException)) {
                    Microsoft.XLANGs.Core.FaultReceiveException faultReceive = __exv__ 
                                as Microsoft.XLANGs.Core.FaultReceiveException;
                    if (((faultReceive == null) 
                                && (__exv__ is System.Exception))) {
                        Microsoft.XLANGs.Core.Segment p = _service._segments[5];
                        p.Reset(1);
                        p.PredecessorDone(_service);
                        return true;
                    }
                }
                Finally();
                return false;
            }
            
            /// <summary>
            /// Typed view of __exv__ that segment5 uses for the termination text and clears
            /// afterwards; the setter writes straight through to __exv__.
            /// </summary>
            internal System.Exception __ex_0 {
                get {
                    return ((System.Exception)(__exv__));
                }
                set {
                    __exv__ = value;
                }
            }
        }
        
        /// <summary>
        /// TxBatch scope, slot 3, holding the batch message list, resolution data and a
        /// timeoutOccurred flag.
        /// </summary>
        [System.Serializable]
        public class __TxBatch_3 : Microsoft.XLANGs.Core.LongRunningTransaction {
            
            internal object __exv__ = null;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("InboundMessage")]
            public __messagetype_System_Xml_XmlDocument __InboundMessage;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolutionDictionary")]
            internal ESB.Extensions.Resolution.ResolutionDictionary __resolutionDictionary;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("msgList")]
            internal ESB.Extensions.Components.XLANGMessageList __msgList;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("isLastMessageInBatch")]
            internal bool __isLastMessageInBatch;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("resolution")]
            internal ESB.Extensions.Resolutions.SendPipelineServiceResolution __resolution;
            
            [Microsoft.XLANGs.Core.UserVariableAttribute("timeoutOccurred")]
            internal bool __timeoutOccurred;

            /// <summary>
            /// Unlike the other scopes, the constructor takes a DateTime timeout and passes it to
            /// the base transaction along with the scope name.
            /// </summary>
            public __TxBatch_3(Microsoft.XLANGs.Core.Service svc, System.DateTime timeout) : 
                    base(svc, "TxBatch", timeout) {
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
            /// Same shape as TxItinerary's OnError, but only a
            /// Microsoft.XLANGs.BaseTypes.TimeoutException is routed, and to segment 4. For
            /// example, an InvalidOperationException here is not routed and gets Finally and false.
            /// </summary>
            public override bool OnError() {
                __exv__ = _exception;
                if (!(__exv__ is Microsoft.XLANGs.Core.UnknownException)) {
                    Microsoft.XLANGs.Core.FaultReceiveException faultReceive = __exv__ 
                                as Microsoft.XLANGs.Core.FaultReceiveException;
                    if (((faultReceive == null) 
                                && (__exv__ is Microsoft.XLANGs.BaseTypes.TimeoutException))) {
                        Microsoft.XLANGs.Core.Segment p = _service._segments[4];
                        p.Reset(1);
                        p.PredecessorDone(_service);
                        return true;
                    }
                }
                Finally();
                return false;
            }
            
            /// <summary>
            /// Typed view of __exv__ for the timeout handler; the getter casts to TimeoutException,
            /// matching the only type OnError routes onward.
            /// </summary>
            internal Microsoft.XLANGs.BaseTypes.TimeoutException __exc_0 {
                get {
                    return ((Microsoft.XLANGs.BaseTypes.TimeoutException)(__exv__));
                }
                set {
                    __exv__ = value;
                }
            }
        }
        
        /// <summary>
        /// Catch handler of TxItinerary, run as resumable steps: segment.Progress records the step
        /// reached, each block runs only when the saved progress is at or below its number, and
        /// PreProgressInc or PostProgressInc store the next value, returning Paused when they fail.
        /// Resumed with progress 8, for example, the fault message is neither rebuilt nor resent,
        /// and work picks up at the send-end tracking event.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment5(Microsoft.XLANGs.Core.StopConditions stopOn) {
            Microsoft.XLANGs.Core.Segment segment = _segments [5];
            // The same _stateMgrs[2] entry is used both as the Context for storing progress and as
            // the TxItinerary scope.
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs [2]));
            __TxItinerary_2 itineraryScope = ((__TxItinerary_2)(_stateMgrs [2]));
            __SendPipelineService_1 serviceScope = ((__SendPipelineService_1)(_stateMgrs [1]));
            __SendPipelineService_root_0 root = ((__SendPipelineService_root_0)(_stateMgrs [0]));
            int progress = segment.Progress;
            // Progress outside 0..12 leaves no step to run, so the segment reports Completed at
            // once.
            if (progress < 0 || progress > 12) {
                return Microsoft.XLANGs.Core.StopConditions.Completed;
            }
            if (progress == 0) {
                // Opens catch handling for scope index 2, TxItinerary; the normal exit closes it
                // with OnEndCatchHandler(2, segment).
                OnBeginCatchHandler(2);
                if (!(this.PostProgressInc(segment, context, 1))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if (progress <= 1) {
                if (!(this.PreProgressInc(segment, context, 2))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // Each tracking event fires after progress has been advanced, so a debugger stop
                // with InBreakpoint resumes at the following step instead of firing the event
                // again.
                Tracker.FireEvent(__eventLocations[68], __eventData[18], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 2) {
                if (!(this.PreProgressInc(segment, context, 3))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                Tracker.FireEvent(__eventLocations[69], __eventData[21], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 3) {
                // A FaultMsgType bound to the TxItinerary scope is passed with the result of
                // ExceptionMgmt.CreateFaultMessage to UnwrapMessageFromUserCode, and the returned
                // message replaces it.
                FaultMsgType faultMessage = new FaultMsgType("FaultMessage", itineraryScope);
                faultMessage = ((FaultMsgType)(UnwrapMessageFromUserCode(Microsoft.Practices.ESB.ExceptionHandling.ExceptionMgmt.CreateFaultMessage(), itineraryScope, faultMessage)));
                // Compiled in only because TRACE is defined at the top.
                System.Diagnostics.Trace.WriteLine(">>> Fault msg has been created");
                // The fault code, description, category and Critical severity are fixed values;
                // none of them depends on the caught exception.
                faultMessage.Body.SetDistinguishedField("FaultCode", "2111");
                faultMessage.Body.SetDistinguishedField("FaultDescription", "Exception while attempting to work with Itinerary Step");
                faultMessage.Body.SetDistinguishedField("FailureCategory", "Routing Failure");
                faultMessage.Body.SetDistinguishedField("FaultSeverity", Microsoft.Practices.ESB.ExceptionHandling.FaultSeverity.Critical);
                // Attaches the service scope's InboundMessage to the fault message so the original
                // payload travels with it.
                Microsoft.Practices.ESB.ExceptionHandling.ExceptionMgmt.AddMessage(CreateMessageWrapperForUserCode(faultMessage), CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
                // Drops the scope's reference to any earlier fault message before replacing it,
                // then references the new one, so each message's reference count stays balanced.
                if (itineraryScope.__FaultMessage != null)
                    itineraryScope.UnrefMessage(itineraryScope.__FaultMessage);
                itineraryScope.__FaultMessage = faultMessage;
                itineraryScope.RefMessage(itineraryScope.__FaultMessage);
                itineraryScope.__FaultMessage.ConstructionCompleteEvent(true);
                // Progress is stored only after construction, so a pause here resumes at step 4
                // without building a second fault message.
                if (!(this.PostProgressInc(segment, context, 4))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if (progress <= 4) {
                if (!(this.PreProgressInc(segment, context, 5))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // The send-start event lists the fault message; the matching send-end event below
                // also names the port.
                Microsoft.XLANGs.RuntimeTypes.EventData sendStartEvent = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.Start | Microsoft.XLANGs.RuntimeTypes.Operation.Send);
                sendStartEvent.Messages.Add(itineraryScope.__FaultMessage);
                Tracker.FireEvent(__eventLocations[70], sendStartEvent, _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 5) {
                if (!(this.PreProgressInc(segment, context, 6))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                Tracker.FireEvent(__eventLocations[71], __eventData[22], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 6) {
                // If the scope cannot yet prepare for pending commit, the call returns Blocked
                // with progress still at 6, and the next call retries this step.
                if (!(itineraryScope.PrepareToPendingCommit(segment))) {
                    return Microsoft.XLANGs.Core.StopConditions.Blocked;
                }
                if (!(this.PostProgressInc(segment, context, 7))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if (progress <= 7) {
                // Progress moves to 8 before the send, so a call resumed after the OutgoingRqst
                // stop skips this block and does not send the fault message again.
                if (!(this.PreProgressInc(segment, context, 8))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // Sends the fault message through FaultProcessing under the TxItinerary scope and
                // this segment, with null for the two arguments after the message.
                FaultProcessing.SendMessage(0, itineraryScope.__FaultMessage, null, null, itineraryScope, segment, Microsoft.XLANGs.Core.ActivityFlags.None);
                // When the caller's stopOn includes OutgoingRqst, control returns right after the
                // send, and the remaining steps wait for the next call.
                if (((stopOn & Microsoft.XLANGs.Core.StopConditions.OutgoingRqst) 
                            == Microsoft.XLANGs.Core.StopConditions.OutgoingRqst)) {
                    return Microsoft.XLANGs.Core.StopConditions.OutgoingRqst;
                }
            }
            if (progress <= 8) {
                if (!(this.PreProgressInc(segment, context, 9))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // PortName FaultProcessing is set on this end event only, not on the start event.
                Microsoft.XLANGs.RuntimeTypes.EventData sendEndEvent = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Send);
                sendEndEvent.Messages.Add(itineraryScope.__FaultMessage);
                sendEndEvent.PortName = "FaultProcessing";
                Tracker.FireEvent(__eventLocations[72], sendEndEvent, _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 9) {
                if (!(this.PreProgressInc(segment, context, 10))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                Tracker.FireEvent(__eventLocations[73], __eventData[23], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if (progress <= 10) {
                // Requests termination with text built from the caught exception's Message, then
                // marks the segment done, clears the exception and returns Completed without
                // calling OnEndCatchHandler.
                this.RequestTerminate(itineraryScope, (("An unexpected faulure occured during Resolution process : " 
                                + itineraryScope.__ex_0.Message) 
                                + ""));
                segment.SegmentDone();
                if ((itineraryScope != null)) {
                    itineraryScope.__ex_0 = null;
                }
                return Microsoft.XLANGs.Core.StopConditions.Completed;
            }
            // Every path through the block above returns, so this step runs only when a call
            // enters with saved progress 11.
            if (progress <= 11) {
                if (!(this.PreProgressInc(segment, context, 12))) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                Tracker.FireEvent(__eventLocations[74], __eventData[19], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            // Normal exit of the catch: clears the stored exception, closes catch handling for
            // scope 2 and marks the segment done.
            itineraryScope.__exv__ = null;
            OnEndCatchHandler(2, segment);
            segment.SegmentDone();
            return Microsoft.XLANGs.Core.StopConditions.Completed;
        }
        
        /// <summary>
        /// Group of three equality predicates, matching the 3 passed to the base constructor:
        /// ServiceName must equal SendPipelineService, ServiceState Pending and ServiceType
        /// Orchestration.
        /// </summary>
        private sealed class PredicateSet0_0 : Microsoft.XLANGs.Core.PredicateGroup {

            public PredicateSet0_0() : 
                    base(3) {
                Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(SendPipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceName, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "SendPipelineService"));
                Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(SendPipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceState, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "Pending"));
                Add(new Microsoft.XLANGs.Core.FullySpecifiedPredicate(SendPipelineService._prop_Microsoft_Practices_ESB_Itinerary_Schemas_ServiceType, Microsoft.XLANGs.Core.PredicateBase.Operators.Equal, "Orchestration"));
            }
        }
    }
}
