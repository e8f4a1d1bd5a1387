/*
 * Runs one resumable step of an itinerary-driven batching workflow. It reads the itinerary and its
 * current step from the inbound message and resolves the step's first resolver into a
 * send-pipeline resolution. It then optionally advances the itinerary, starts a batch scope with a
 * deadline, sorts the collected messages into an input list, and runs the send pipeline over that
 * list to build a single outbound message, which it publishes through a direct port. segment2 is
 * an endless loop around a switch on segment.Progress. Each case does one action, records the next
 * case number, and either loops on or returns a stop condition so the engine can pause, yield,
 * break or finish. State crosses calls only through the scope objects held in _stateMgrs (service
 * at 1, itinerary at 2, batch at 3).
 */
namespace ESB.Extensions.Services {
    using System;
    using System.Data;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.IO;
    using System.Web.Services;
    using ESB.Extensions.Components;
    using ESB.Extensions.Resolution;
    using ESB.Extensions.Resolutions;
    using Microsoft.Practices.ESB.Itinerary;
    using Microsoft.Practices.ESB.Itinerary.Schemas;
    using Microsoft.XLANGs.BaseTypes;
    using ESB.Extensions.Schemas;
    using ESB.Extensions.Schemas.EsbBatchDb;
    
    
    internal sealed partial class SendPipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {
        
        /// <summary>
        /// Called repeatedly by the engine, this method re-enters the switch at whatever case
        /// segment.Progress holds. It returns Paused when recording progress fails, InBreakpoint
        /// under a debugger, MayYield when a scope is not ready to commit or a child scope was
        /// started, OutgoingRqst after a send if stopOn asks for it, and Completed at the end. A
        /// case that throws leaves Progress on that case.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment2(Microsoft.XLANGs.Core.StopConditions stopOn) {
            Microsoft.XLANGs.Core.Segment segment = _segments[2];
            // context and itineraryScope on the next lines are the same _stateMgrs[2] object,
            // viewed as the generic context used for progress bookkeeping and as the typed scope
            // holding the workflow variables.
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[2]));
            // This is re-read on every call, so it only holds the batch scope created at case 43
            // because that case also stores it back into _stateMgrs[3]. Before case 43 runs it is
            // whatever that slot held.
            SendPipelineService.__TxBatch_3 batchScope = ((SendPipelineService.__TxBatch_3)(this._stateMgrs[3]));
            SendPipelineService.__TxItinerary_2 itineraryScope = ((SendPipelineService.__TxItinerary_2)(this._stateMgrs[2]));
            SendPipelineService.__SendPipelineService_1 serviceScope = ((SendPipelineService.__SendPipelineService_1)(this._stateMgrs[1]));
            // These two locals do not survive a return from the method. That is why each case that
            // builds a message or event uses it in the same case, and why the outbound message is
            // copied into itineraryScope before the case ends.
            Microsoft.XLANGs.RuntimeTypes.EventData eventData;
            __messagetype_System_Xml_XmlDocument outboundMessage;
            // Each pass runs exactly one case. A case that records new progress and breaks lets
            // the next pass run the recorded case without returning to the engine.
            for (;;) {
                switch (segment.Progress) {
                    // Prologue. The scope's own variables are reset, then the itinerary-related
                    // holders are taken from the service scope by reference so both scopes see the
                    // same objects.
                    case 0:
                    itineraryScope.__newItineraryString = null;
                    itineraryScope.__msgList = null;
                    itineraryScope.__isLastMessageInBatch = false;
                    itineraryScope.__sortedMsgs = null;
                    itineraryScope.__resolution = null;
                    itineraryScope.__batchId = null;
                    itineraryScope.__itinerary = serviceScope.__itinerary;
                    itineraryScope.__itineraryStep = serviceScope.__itineraryStep;
                    itineraryScope.__resolvers = serviceScope.__resolvers;
                    itineraryScope.__resolver = serviceScope.__resolver;
                    itineraryScope.__resolutionDictionary = serviceScope.__resolutionDictionary;
                    itineraryScope.__inputMessages = serviceScope.__inputMessages;
                    itineraryScope.__OutboundMessage = serviceScope.__OutboundMessage;
                    if ((null != itineraryScope.__OutboundMessage)) {
                        // Message variables are reference-counted per scope. Each copy into this
                        // scope takes a reference, which the later UnrefMessage calls release when
                        // the variable is replaced.
                        itineraryScope.RefMessage(itineraryScope.__OutboundMessage);
                    }
                    itineraryScope.__FaultMessage = serviceScope.__FaultMessage;
                    if ((null != itineraryScope.__FaultMessage)) {
                        itineraryScope.RefMessage(itineraryScope.__FaultMessage);
                    }
                    // Marking the prologue complete before advancing means a resume after a pause
                    // does not run these copies again.
                    context.PrologueCompleted = true;
                    // PostProgressInc records case 1 as next after this case's work is done. If it
                    // returns false the method stops with Paused, and the next call starts at the
                    // recorded case.
                    if ((false == this.PostProgressInc(segment, context, 1))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 1:
                    // Cases 1 through 5 give the variables their starting values, one per case.
                    // Each assignment is therefore its own resumable step.
                    itineraryScope.__newItineraryString = "";
                    if ((false == this.PostProgressInc(segment, context, 2))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 2:
                    itineraryScope.__msgList = new ESB.Extensions.Components.XLANGMessageList();
                    if ((false == this.PostProgressInc(segment, context, 3))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 3:
                    itineraryScope.__isLastMessageInBatch = false;
                    if ((false == this.PostProgressInc(segment, context, 4))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 4:
                    itineraryScope.__resolution = new ESB.Extensions.Resolutions.SendPipelineServiceResolution();
                    if ((false == this.PostProgressInc(segment, context, 5))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 5:
                    itineraryScope.__batchId = "";
                    if ((false == this.PostProgressInc(segment, context, 6))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 6:
                    // Tracking-only cases follow this shape. PreProgressInc moves progress to the
                    // next case before the event fires, so a return for a breakpoint resumes at
                    // case 7 rather than firing the event again.
                    if ((false == this.PreProgressInc(segment, context, 7))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // The first argument picks the shape location, the second a shared event-data
                    // entry, and the third is the itinerary scope's tracking stream. Every
                    // tracking event in this method is written to that stream.
                    this.Tracker.FireEvent(this.__eventLocations[7], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 7:
                    // The itinerary object model is rebuilt from the inbound message held by the
                    // service scope. It is stored into the shared holder, so the service scope
                    // sees it too.
                    itineraryScope.__itinerary.Itinerary = Microsoft.Practices.ESB.Itinerary.ItineraryOMFactory.Create(base.CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
                    if ((false == this.PostProgressInc(segment, context, 8))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 8:
                    if ((false == this.PreProgressInc(segment, context, 9))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[8], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 9:
                    // The current step is read from the itinerary just built, using the same
                    // inbound message. Cases 10 to 17 and the resolver lookup all depend on this
                    // step.
                    itineraryScope.__itineraryStep.ItineraryStep = itineraryScope.__itinerary.Itinerary.GetItineraryStep(base.CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
                    if ((false == this.PostProgressInc(segment, context, 10))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 10:
                    // Cases 10 to 12 only write diagnostics. They still each get their own
                    // progress step, so a pause between them resumes at the next trace line.
                    System.Diagnostics.Trace.WriteLine(("ServiceName: " + itineraryScope.__itineraryStep.ItineraryStep.ServiceName));
                    if ((false == this.PostProgressInc(segment, context, 11))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 11:
                    // ServiceType goes through Convert.ToString before concatenation, which yields
                    // an empty string if the value is null.
                    System.Diagnostics.Trace.WriteLine(("ServiceType: " + System.Convert.ToString(itineraryScope.__itineraryStep.ItineraryStep.ServiceType)));
                    if ((false == this.PostProgressInc(segment, context, 12))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 12:
                    System.Diagnostics.Trace.WriteLine(("Itinerary: " + itineraryScope.__itineraryStep.ItineraryStep.Itinerary.ToString()));
                    if ((false == this.PostProgressInc(segment, context, 13))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 13:
                    // The promoted BatchId property of the inbound message is read here. The cast
                    // needs that value to be a string or null, and the result is stamped onto the
                    // outbound message in case 62 or 66.
                    itineraryScope.__batchId = ((string)((serviceScope.__InboundMessage.GetPropertyValueThrows(typeof(ESB.Extensions.Schemas.BatchId)))));
                    if ((false == this.PostProgressInc(segment, context, 14))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 14:
                    if ((false == this.PreProgressInc(segment, context, 15))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[9], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 15:
                    // The step's resolver collection is kept in the shared holder. Case 19 checks
                    // its Count, and cases 24 and 26 move it to its first entry.
                    itineraryScope.__resolvers = itineraryScope.__itineraryStep.ItineraryStep.ResolverCollection;
                    if ((false == this.PostProgressInc(segment, context, 16))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 16:
                    if ((false == this.PreProgressInc(segment, context, 17))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[10], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 17:
                    System.Diagnostics.Trace.WriteLine(("    Resolver Collection Count: " + System.Convert.ToString(itineraryScope.__resolvers.Count)));
                    if ((false == this.PostProgressInc(segment, context, 18))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 18:
                    if ((false == this.PreProgressInc(segment, context, 19))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[11], this.__eventData[5], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 19:
                    // A step with at least one resolver goes to case 22. With zero it goes to 20,
                    // which fires a tracking event, and then to 21, which throws. For example,
                    // Count = 0 runs 19 → 20 → 21 and the segment fails.
                    if ((itineraryScope.__resolvers.Count > 0)) {
                        if ((false == this.PostProgressInc(segment, context, 22))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 20))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 20:
                    if ((false == this.PreProgressInc(segment, context, 21))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[12], this.__eventData[6], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 21:
                    // Nothing in this method catches this exception. Progress stays at 21, so the
                    // error surfaces to whatever runs the segment.
                    throw new System.ApplicationException("No resolvers associated with this service config.");
                    case 22:
                    if ((false == this.PreProgressInc(segment, context, 23))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[13], this.__eventData[7], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 23:
                    if ((false == this.PreProgressInc(segment, context, 24))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[14], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 24:
                    // MoveNext positions the collection on its first entry. Because only one
                    // MoveNext and one Current read happen, later resolvers in the collection are
                    // not used by this method.
                    itineraryScope.__resolvers.MoveNext();
                    if ((false == this.PostProgressInc(segment, context, 25))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 25:
                    if ((false == this.PreProgressInc(segment, context, 26))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[15], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 26:
                    // Case 19 already required Count > 0, so Current here is the first resolver.
                    itineraryScope.__resolver = itineraryScope.__resolvers.Current;
                    if ((false == this.PostProgressInc(segment, context, 27))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 27:
                    System.Diagnostics.Trace.WriteLine(("        Resolver : " + itineraryScope.__resolver));
                    if ((false == this.PostProgressInc(segment, context, 28))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 28:
                    System.Diagnostics.Trace.WriteLine("        Resolution structure");
                    if ((false == this.PostProgressInc(segment, context, 29))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 29:
                    // The resolver is evaluated against the inbound message to give a dictionary
                    // of named values. Both the resolution object and the optional itinerary XML
                    // are read from it later.
                    itineraryScope.__resolutionDictionary = ESB.Extensions.Resolution.ResolutionManager.Resolve(base.CreateMessageWrapperForUserCode(serviceScope.__InboundMessage), itineraryScope.__resolver);
                    if ((false == this.PostProgressInc(segment, context, 30))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 30:
                    // The value stored under the full type name of the resolution class is cast to
                    // that class. A value of any other type makes the cast throw. This replaces
                    // the empty resolution created in case 4.
                    itineraryScope.__resolution = ((ESB.Extensions.Resolutions.SendPipelineServiceResolution)(itineraryScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.SendPipelineServiceResolution")));
                    if ((false == this.PostProgressInc(segment, context, 31))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 31:
                    if ((false == this.PreProgressInc(segment, context, 32))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[16], this.__eventData[5], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 32:
                    // Both checks must hold to take the advance branch (33 to 36): the resolver
                    // must supply non-empty itinerary XML and the current itinerary must have a
                    // next service. For example, XML present but no next service skips straight to
                    // 37.
                    if (((false == string.IsNullOrEmpty(itineraryScope.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml")))
                                && itineraryScope.__itinerary.Itinerary.HasNextService())) {
                        if ((false == this.PostProgressInc(segment, context, 33))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 37))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 33:
                    if ((false == this.PreProgressInc(segment, context, 34))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[17], this.__eventData[8], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 34:
                    // If the scope is not ready to commit, the method yields with progress still
                    // at 34. The same check runs again on the next call.
                    if ((false == itineraryScope.PrepareToPendingCommit(segment))) {
                        return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    }
                    if ((false == this.PostProgressInc(segment, context, 35))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 35:
                    if ((false == this.PreProgressInc(segment, context, 36))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // The inbound message is the only argument passed to the AdvanceItinerary
                    // service.
                    object[] advanceArgs = new object[] {
                            serviceScope.__InboundMessage};
                    // The called service runs inside the itinerary scope. Progress was already set
                    // to 36 by PreProgressInc, so the loop continues at case 36 once this returns.
                    base.ExecService(itineraryScope, typeof(AdvanceItinerary), advanceArgs);
                    break;
                    case 36:
                    // End|Call event marks the finish of the AdvanceItinerary call and carries the
                    // inbound message.
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call));
                    eventData.Messages.Add(serviceScope.__InboundMessage);
                    this.Tracker.FireEvent(this.__eventLocations[18], eventData, this._stateMgrs[2].TrackDataStream);
                    if ((false == this.PostProgressInc(segment, context, 37))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 37:
                    if ((false == this.PreProgressInc(segment, context, 38))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[19], this.__eventData[7], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 38:
                    if ((false == this.PreProgressInc(segment, context, 39))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[20], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 39:
                    // A fresh list replaces the one created in case 2, so any earlier entries are
                    // discarded before the inbound message is added.
                    itineraryScope.__msgList = new ESB.Extensions.Components.XLANGMessageList();
                    if ((false == this.PostProgressInc(segment, context, 40))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 40:
                    if ((false == this.PreProgressInc(segment, context, 41))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[21], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 41:
                    // The inbound message is wrapped for user code and added to the list that case
                    // 47 later sorts.
                    itineraryScope.__msgList.Add(base.CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
                    if ((false == this.PostProgressInc(segment, context, 42))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 42:
                    if ((false == this.PreProgressInc(segment, context, 43))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[22], this.__eventData[2], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 43:
                    // The batch scope gets a deadline of the current UTC time plus the
                    // resolution's BatchTimeout. For example, a 30-second timeout gives a deadline
                    // 30 seconds after this case runs.
                    batchScope = new SendPipelineService.__TxBatch_3(this, (System.DateTime.UtcNow.Add(itineraryScope.__resolution.BatchTimeout.ToTimeSpan())));
                    // Storing the scope back into the slot lets the re-read at the top of the
                    // method find it when execution resumes at case 45.
                    this._stateMgrs[3] = batchScope;
                    if ((false == this.PostProgressInc(segment, context, 44))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 44:
                    // The batch scope is started as a context under this scope. Progress is set to
                    // 45 and the method returns MayYield, so the engine can run that scope before
                    // this one resumes.
                    itineraryScope.StartContext(segment, batchScope);
                    if ((false == this.PostProgressInc(segment, context, 45))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    case 45:
                    if ((false == this.PreProgressInc(segment, context, 46))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[53], this.__eventData[20], this._stateMgrs[2].TrackDataStream);
                    // After Finally runs on the batch scope, its resolution, list and dictionary
                    // are dropped and its inbound message reference is released. This keeps the
                    // finished scope from holding those objects.
                    batchScope.Finally();
                    if ((null != batchScope)) {
                        batchScope.__resolution = null;
                    }
                    if ((null != batchScope)) {
                        batchScope.__msgList = null;
                    }
                    if ((null != batchScope)) {
                        batchScope.__resolutionDictionary = null;
                    }
                    if (((null != batchScope) && (null != batchScope.__InboundMessage))) {
                        batchScope.UnrefMessage(batchScope.__InboundMessage);
                        batchScope.__InboundMessage = null;
                    }
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 46:
                    if ((false == this.PreProgressInc(segment, context, 47))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[54], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 47:
                    // The list is sorted with the comparer supplied by the resolution, so the
                    // order of pipeline inputs comes from the resolver's configuration.
                    itineraryScope.__msgList.Sort(itineraryScope.__resolution.XLANGMessageComparerInstance);
                    if ((false == this.PostProgressInc(segment, context, 48))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 48:
                    if ((false == this.PreProgressInc(segment, context, 49))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[55], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 49:
                    // After the enumerator over the sorted messages is taken, the list itself is
                    // dropped from the scope.
                    itineraryScope.__sortedMsgs = itineraryScope.__msgList.GetXLANGMessageEnumerator();
                    if ((null != itineraryScope)) {
                        itineraryScope.__msgList = null;
                    }
                    if ((false == this.PostProgressInc(segment, context, 50))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 50:
                    if ((false == this.PreProgressInc(segment, context, 51))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[56], this.__eventData[10], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 51:
                    // Cases 51 to 57 form a loop. Each MoveNext that succeeds copies one message
                    // into the input list, and case 57 returns to 51. For example, three sorted
                    // messages give three passes, and the fourth MoveNext fails and goes to case
                    // 58.
                    if (itineraryScope.__sortedMsgs.MoveNext()) {
                        if ((false == this.PostProgressInc(segment, context, 52))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 58))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 52:
                    if ((false == this.PreProgressInc(segment, context, 53))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[56], this.__eventData[11], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 53:
                    if ((false == this.PreProgressInc(segment, context, 54))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[57], this.__eventData[3], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 54:
                    // Messages are appended in sorted order. This order is the order in which the
                    // send pipeline receives them in case 62 or 66.
                    itineraryScope.__inputMessages.Add(itineraryScope.__sortedMsgs.Current);
                    if ((false == this.PostProgressInc(segment, context, 55))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 55:
                    if ((false == this.PreProgressInc(segment, context, 56))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[58], this.__eventData[4], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 56:
                    if ((false == this.PreProgressInc(segment, context, 57))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[59], this.__eventData[16], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 57:
                    // This closes the loop by sending progress back to the MoveNext test without
                    // doing any other work.
                    if ((false == this.PostProgressInc(segment, context, 51))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 58:
                    if ((false == this.PreProgressInc(segment, context, 59))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    if ((null != itineraryScope)) {
                        // Once iteration ends, the enumerator is released before the outbound
                        // message is built.
                        itineraryScope.__sortedMsgs = null;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[59], this.__eventData[17], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 59:
                    if ((false == this.PreProgressInc(segment, context, 60))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[60], this.__eventData[5], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 60:
                    // This choice sets the outbound message's itinerary. If the resolver supplied
                    // non-empty itinerary XML, cases 61 to 64 attach that new itinerary. Otherwise
                    // cases 65 to 67 write the current itinerary and advance it. Both paths
                    // continue at case 68.
                    if ((false == string.IsNullOrEmpty(itineraryScope.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml")))) {
                        if ((false == this.PostProgressInc(segment, context, 61))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 65))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 61:
                    if ((false == this.PreProgressInc(segment, context, 62))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[61], this.__eventData[21], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 62:
                    // The message is created empty in this scope, and its part is loaded from null
                    // before the pipeline fills it.
                    outboundMessage = new __messagetype_System_Xml_XmlDocument("OutboundMessage", itineraryScope);
                    outboundMessage.part.LoadFrom(null);
                    // All collected input messages go through the resolved send-pipeline type,
                    // which writes its single result into the outbound message.
                    Microsoft.XLANGs.Pipeline.XLANGPipelineManager.ExecuteSendPipeline(itineraryScope.__resolution.SendPipelineType, itineraryScope.__inputMessages, base.CreateMessageWrapperForUserCode(outboundMessage));
                    // Copying the batch id read in case 13 keeps the outbound message linked to
                    // the same batch as the inbound message.
                    outboundMessage.SetPropertyValue(typeof(ESB.Extensions.Schemas.BatchId), itineraryScope.__batchId);
                    System.Diagnostics.Trace.WriteLine("Resolving new itinerary from 1st resolver.");
                    itineraryScope.__newItineraryString = itineraryScope.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml");
                    // The itinerary XML from the resolver is placed on the outbound message in
                    // place of the inbound itinerary.
                    ESB.Extensions.Components.ItineraryHelper.Initialize(itineraryScope.__newItineraryString, base.CreateMessageWrapperForUserCode(outboundMessage));
                    // Swap order matters for reference counts. The old message is released, the
                    // new one is assigned and referenced, and only then is construction marked
                    // complete.
                    if ((null != itineraryScope.__OutboundMessage)) {
                        itineraryScope.UnrefMessage(itineraryScope.__OutboundMessage);
                    }
                    itineraryScope.__OutboundMessage = outboundMessage;
                    itineraryScope.RefMessage(itineraryScope.__OutboundMessage);
                    itineraryScope.__OutboundMessage.ConstructionCompleteEvent(true);
                    if ((false == this.PostProgressInc(segment, context, 63))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 63:
                    if ((false == this.PreProgressInc(segment, context, 64))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct));
                    eventData.Messages.Add(itineraryScope.__OutboundMessage);
                    this.Tracker.FireEvent(this.__eventLocations[62], eventData, this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 64:
                    // This jump to 68 skips the other construction branch (65 to 67).
                    if ((false == this.PostProgressInc(segment, context, 68))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 65:
                    if ((false == this.PreProgressInc(segment, context, 66))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[63], this.__eventData[21], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 66:
                    outboundMessage = new __messagetype_System_Xml_XmlDocument("OutboundMessage", itineraryScope);
                    outboundMessage.part.LoadFrom(null);
                    // This branch builds the message the same way as case 62, but it keeps the
                    // existing itinerary instead of loading a new one.
                    Microsoft.XLANGs.Pipeline.XLANGPipelineManager.ExecuteSendPipeline(itineraryScope.__resolution.SendPipelineType, itineraryScope.__inputMessages, base.CreateMessageWrapperForUserCode(outboundMessage));
                    outboundMessage.SetPropertyValue(typeof(ESB.Extensions.Schemas.BatchId), itineraryScope.__batchId);
                    // The current itinerary is written to the outbound message first, so the
                    // AdvanceItinerary call that follows works on that itinerary.
                    itineraryScope.__itinerary.Itinerary.Write(base.CreateMessageWrapperForUserCode(outboundMessage));
                    Microsoft.Practices.ESB.Itinerary.ItineraryHelper.AdvanceItinerary(base.CreateMessageWrapperForUserCode(outboundMessage));
                    if ((null != itineraryScope.__OutboundMessage)) {
                        itineraryScope.UnrefMessage(itineraryScope.__OutboundMessage);
                    }
                    itineraryScope.__OutboundMessage = outboundMessage;
                    itineraryScope.RefMessage(itineraryScope.__OutboundMessage);
                    itineraryScope.__OutboundMessage.ConstructionCompleteEvent(true);
                    if ((false == this.PostProgressInc(segment, context, 67))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 67:
                    if ((false == this.PreProgressInc(segment, context, 68))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct));
                    eventData.Messages.Add(itineraryScope.__OutboundMessage);
                    this.Tracker.FireEvent(this.__eventLocations[64], eventData, this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 68:
                    if ((false == this.PreProgressInc(segment, context, 69))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Batch id, resolution and itinerary string are released once the outbound
                    // message has been built, because nothing after this point reads them.
                    if ((null != itineraryScope)) {
                        itineraryScope.__batchId = null;
                    }
                    if ((null != itineraryScope)) {
                        itineraryScope.__resolution = null;
                    }
                    if ((null != itineraryScope)) {
                        itineraryScope.__newItineraryString = null;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[65], this.__eventData[7], this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 69:
                    if ((false == this.PreProgressInc(segment, context, 70))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(this.__eventLocations[66], this.__eventData[22], this._stateMgrs[2].TrackDataStream);
                    // A new correlation set is created just before the send so it can be passed
                    // with the outgoing message in case 71.
                    serviceScope.__ItineraryAdvanceCS = new Microsoft.XLANGs.Core.Correlation(this, 0, 0);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 70:
                    // This is the same commit-readiness check as case 34. A false result yields
                    // and re-runs this case on the next call.
                    if ((false == itineraryScope.PrepareToPendingCommit(segment))) {
                        return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    }
                    if ((false == this.PostProgressInc(segment, context, 71))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 71:
                    if ((false == this.PreProgressInc(segment, context, 72))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // The outbound message is sent on the direct publishing port with the
                    // correlation set from case 69. The activity flag asks that the step after the
                    // send persists.
                    PublishingDirect.SendMessage(0, itineraryScope.__OutboundMessage, (new Microsoft.XLANGs.Core.Correlation[] {
                                serviceScope.__ItineraryAdvanceCS}), null, itineraryScope, segment, Microsoft.XLANGs.Core.ActivityFlags.NextActivityPersists);
                    // After the send, the correlation set is cleared from the service scope, so a
                    // later run starts without it.
                    if ((null != serviceScope)) {
                        if ((null != serviceScope.__ItineraryAdvanceCS)) {
                            serviceScope.__ItineraryAdvanceCS = null;
                        }
                    }
                    // Progress already points at 72, so stopping here for an outgoing request lets
                    // the next call go on with the send-tracking event.
                    if (((stopOn & Microsoft.XLANGs.Core.StopConditions.OutgoingRqst) != 0)) {
                        return Microsoft.XLANGs.Core.StopConditions.OutgoingRqst;
                    }
                    break;
                    case 72:
                    if ((false == this.PreProgressInc(segment, context, 73))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Send));
                    eventData.Messages.Add(itineraryScope.__OutboundMessage);
                    eventData.PortName = "PublishingDirect";
                    this.Tracker.FireEvent(this.__eventLocations[67], eventData, this._stateMgrs[2].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 73:
                    // Scope cleanup and commit preparation may not finish at once. A false result
                    // yields and retries this case later.
                    if ((false == itineraryScope.CleanupAndPrepareToCommit(segment))) {
                        return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    }
                    if ((false == this.PostProgressInc(segment, context, 74))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 74:
                    if ((false == this.PreProgressInc(segment, context, 75))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // The itinerary scope is committed with progress already at 75, so the next
                    // pass finishes the segment.
                    itineraryScope.OnCommit();
                    break;
                    case 75:
                    // Finishing this segment marks it done and notifies segment 1, with this
                    // segment as the finished predecessor, before reporting Completed.
                    segment.SegmentDone();
                    this._segments[1].PredecessorDone(this);
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                    // Any progress value outside 0 to 75 also ends the segment as Completed
                    // without doing any work.
                    default:
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                }
            }
        }
    }
}
