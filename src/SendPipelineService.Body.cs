/*
 * Runs a message-processing service as two resumable segments driven by a shared step counter.
 * segment0 creates the three ports and two activation subscriptions, opens the service scope and
 * returns Blocked. segment1 receives an inbound XML document on DocumentProcessing, initializes
 * the scope variables, opens a nested scope, and then clears messages, closes ports and commits.
 * Both methods read their resume point from segment.Progress and loop through a switch, and every
 * step records the next case through PostProgressInc or PreProgressInc. Scopes are shared through
 * _stateMgrs: slot 0 is the root, slot 1 the service scope and slot 2 the nested scope.
 */
namespace ESB.Extensions.Services {
    using ESB.Extensions.Schemas;
    using System;
    using System.Xml.Serialization;
    using System.Xml.Xsl;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.RuntimeTypes;
    using ESB.Extensions.Resolution;
    using ESB.Extensions.Resolutions;
    using Microsoft.Practices.ESB.ExceptionHandling;
    using Microsoft.Practices.ESB.ExceptionHandling.Schemas.Faults;
    using Microsoft.Practices.ESB.Itinerary;
    using Microsoft.Practices.ESB.Itinerary.Schemas;
    
    internal sealed partial class SendPipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {
        
        /// <summary>
        /// Advances the root segment from its saved step until it pauses, blocks or completes.
        /// stopOn is a flag mask: if it contains Initialized, the method returns after case 0 with
        /// progress already set to 1, so the next call starts at case 1 without recreating the
        /// ports. The return value tells the caller why execution stopped.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment0(Microsoft.XLANGs.Core.StopConditions stopOn) {
            Microsoft.XLANGs.Core.Segment segment = _segments[0];
            // The context and the root both come from slot 0, so progress recorded through context
            // belongs to the root scope's state.
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[0]));
            // Slot 1 can be empty on the first run; case 1 fills it before case 2 uses
            // serviceScope.
            __SendPipelineService_1 serviceScope = ((__SendPipelineService_1)(_stateMgrs[1]));
            __SendPipelineService_root_0 root = ((__SendPipelineService_root_0)(_stateMgrs[0]));
            // Progress selects the case to resume at. A fresh instance starts at 0; a resumed one
            // skips the steps it has already recorded.
            int progress = segment.Progress;
            for (;;) {
                switch (progress) {
                    case 0:
                        // The port indexes 0, 1 and 2 passed here are the ones each port is
                        // created with; segment1 later closes all three and resets the fields to
                        // their defaults.
                        DocumentProcessing = new XmlDocumentPortType(0, this);
                        PublishingDirect = new XmlDocumentPortType(1, this);
                        FaultProcessing = new FaultProcessingType(2, this);
                        context.PrologueCompleted = true;
                        // Both activation subscriptions are bound to DocumentProcessing. Only
                        // __subWrapper0 is read when segment1 waits for the inbound message.
                        root.__subWrapper0 = new Microsoft.XLANGs.Core.SubscriptionWrapper(this.ActivationSubGuids[0], DocumentProcessing, this);
                        root.__subWrapper1 = new Microsoft.XLANGs.Core.SubscriptionWrapper(this.ActivationSubGuids[1], DocumentProcessing, this);
                        // Progress is recorded after the step's work. On false the method returns
                        // Paused instead of going on, leaving the engine to resume later.
                        if ((this.PostProgressInc(segment, context, 1) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        // Bitwise test: any stopOn value whose Initialized bit is set stops here,
                        // even if other bits are also set.
                        if (((stopOn & Microsoft.XLANGs.Core.StopConditions.Initialized) != 0)) {
                            return Microsoft.XLANGs.Core.StopConditions.Initialized;
                        }
                        progress = 1;
                        break;
                    case 1:
                        serviceScope = new __SendPipelineService_1(this);
                        // Storing the new scope in slot 1 lets segment1 find it through its own
                        // cast of _stateMgrs[1].
                        _stateMgrs[1] = serviceScope;
                        if ((this.PostProgressInc(segment, context, 2) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 2;
                        break;
                    case 2:
                        // The service scope starts running inside the root. The segment then
                        // returns Blocked with progress already at 3, so the commit steps run on a
                        // later call.
                        root.StartContext(segment, serviceScope);
                        if ((this.PostProgressInc(segment, context, 3) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        return Microsoft.XLANGs.Core.StopConditions.Blocked;
                    case 3:
                        // While the root cannot yet be prepared for commit, progress stays at 3
                        // and the segment returns Blocked, so this check repeats on the next run.
                        if ((root.CleanupAndPrepareToCommit(segment) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Blocked;
                        }
                        if ((this.PostProgressInc(segment, context, 4) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 4;
                        break;
                    case 4:
                        // Order matters: the service scope's Finally runs before the service is
                        // marked done, and OnCommit comes last, right before Completed is
                        // returned.
                        serviceScope.Finally();
                        base.ServiceDone(segment, context);
                        root.OnCommit();
                        return Microsoft.XLANGs.Core.StopConditions.Completed;
                    // Any progress value outside 0 to 4 is treated as already finished.
                    default:
                        return Microsoft.XLANGs.Core.StopConditions.Completed;
                }
            }
        }
        
        /// <summary>
        /// Executes the body of the service scope as a step machine. It waits for an activating
        /// message, builds the working variables, runs a nested scope, and then releases every
        /// message, correlation and port before committing and reporting back to segment 0.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment1(Microsoft.XLANGs.Core.StopConditions stopOn) {
            // Filled by GetMessageId in case 3 and then handed to ReceiveMessage; it is not read
            // anywhere else.
            Microsoft.XLANGs.Core.Envelope envelope = null;
            Microsoft.XLANGs.Core.Segment segment = _segments[1];
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[1]));
            // Slot 2 stays empty until case 12 creates the nested scope, so itineraryScope is
            // usable only in cases 13 onward.
            __TxItinerary_2 itineraryScope = ((__TxItinerary_2)(_stateMgrs[2]));
            __SendPipelineService_1 serviceScope = ((__SendPipelineService_1)(_stateMgrs[1]));
            __SendPipelineService_root_0 root = ((__SendPipelineService_root_0)(_stateMgrs[0]));
            int progress = segment.Progress;
            for (;;) {
                switch (progress) {
                    case 0:
                        // Resetting the variables to their defaults before the prologue gives a
                        // restarted body a known state before cases 5 to 10 create new instances.
                        serviceScope.__resolvers = default(ResolverCollection);
                        serviceScope.__resolutionDictionary = default(ESB.Extensions.Resolution.ResolutionDictionary);
                        serviceScope.__resolver = default(string);
                        serviceScope.__itineraryStep = default(SerializableItineraryStepWrapper);
                        serviceScope.__itinerary = default(SerializableItineraryWrapper);
                        serviceScope.__inputMessages = default(Microsoft.XLANGs.Pipeline.SendPipelineInputMessages);
                        context.PrologueCompleted = true;
                        if ((this.PostProgressInc(segment, context, 1) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 1;
                        break;
                    case 1:
                        // PreProgressInc records the next step before the step's action. A
                        // debugger break returns InBreakpoint after progress is already 2, so
                        // resuming continues at case 2 and the tracking event is not fired twice.
                        if ((this.PreProgressInc(segment, context, 2) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        this.Tracker.FireEvent(__eventLocations[0], __eventData[0], _stateMgrs[1].TrackDataStream);
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 2;
                        break;
                    case 2:
                        if ((this.PreProgressInc(segment, context, 3) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        // The correlation created here is passed to ReceiveMessage in case 3,
                        // tying the inbound message to this correlation.
                        serviceScope.__ConvoyCS = new Microsoft.XLANGs.Core.Correlation(this, 1, 0);
                        this.Tracker.FireEvent(__eventLocations[1], __eventData[1], _stateMgrs[1].TrackDataStream);
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 3;
                        break;
                    case 3:
                        // GetMessageId returns false while no message matches the activation
                        // subscription. The segment then returns Blocked with progress still at 3,
                        // so the wait is retried later.
                        if ((DocumentProcessing.GetMessageId(root.__subWrapper0.getSubscription(this), segment, serviceScope, out envelope) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Blocked;
                        }
                        // If case 3 runs again, the old inbound message is unreferenced before it
                        // is replaced, which keeps reference counts balanced.
                        if((null != serviceScope.__InboundMessage))
                        {
                            serviceScope.UnrefMessage(serviceScope.__InboundMessage);
                        }
                        // A new message object is created and referenced first; ReceiveMessage
                        // then fills it from the envelope.
                        serviceScope.__InboundMessage = new __messagetype_System_Xml_XmlDocument("InboundMessage", serviceScope);
                        serviceScope.RefMessage(serviceScope.__InboundMessage);
                        DocumentProcessing.ReceiveMessage(0, envelope, serviceScope.__InboundMessage, new Microsoft.XLANGs.Core.Correlation[] {
                                    serviceScope.__ConvoyCS}, context, segment);
                        if ((this.PostProgressInc(segment, context, 4) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 4;
                        break;
                    case 4:
                        if ((this.PreProgressInc(segment, context, 5) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        // The receive-end tracking event carries the inbound message and the port
                        // name, which is how the receive is reported to the tracker.
                        EventData receiveEvent = new EventData(Operation.End | Operation.Receive);
                        receiveEvent.Messages.Add(serviceScope.__InboundMessage);
                        receiveEvent.PortName = "DocumentProcessing";
                        this.Tracker.FireEvent(__eventLocations[2], receiveEvent, _stateMgrs[1].TrackDataStream);
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 5;
                        break;
                    case 5:
                        // Cases 5 to 10 each create a single variable and record progress after
                        // it. For example, a pause after case 7 resumes at case 8, so the earlier
                        // assignments are not repeated.
                        serviceScope.__resolvers = new Microsoft.Practices.ESB.Itinerary.ResolverCollection();
                        if ((this.PostProgressInc(segment, context, 6) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 6;
                        break;
                    case 6:
                        serviceScope.__resolutionDictionary = new ESB.Extensions.Resolution.ResolutionDictionary();
                        if ((this.PostProgressInc(segment, context, 7) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 7;
                        break;
                    case 7:
                        serviceScope.__resolver = "";
                        if ((this.PostProgressInc(segment, context, 8) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 8;
                        break;
                    case 8:
                        serviceScope.__itineraryStep = new Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper();
                        if ((this.PostProgressInc(segment, context, 9) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 9;
                        break;
                    case 9:
                        serviceScope.__itinerary = new Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper();
                        if ((this.PostProgressInc(segment, context, 10) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 10;
                        break;
                    case 10:
                        // The pipeline input collection is created empty here; nothing in this
                        // method adds messages to it.
                        serviceScope.__inputMessages = new Microsoft.XLANGs.Pipeline.SendPipelineInputMessages();
                        if ((this.PostProgressInc(segment, context, 11) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 11;
                        break;
                    case 11:
                        if ((this.PreProgressInc(segment, context, 12) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        this.Tracker.FireEvent(__eventLocations[4], __eventData[2], _stateMgrs[1].TrackDataStream);
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 12;
                        break;
                    case 12:
                        // The nested scope is published in slot 2 so that later runs of this
                        // method can retrieve it through the cast at the top.
                        itineraryScope = new __TxItinerary_2(this);
                        _stateMgrs[2] = itineraryScope;
                        if ((this.PostProgressInc(segment, context, 13) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 13;
                        break;
                    case 13:
                        // The nested scope starts inside the service scope and the method returns
                        // Blocked with progress at 14. The cleanup in case 14 runs on a later
                        // call.
                        serviceScope.StartContext(segment, itineraryScope);
                        if ((this.PostProgressInc(segment, context, 14) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        return Microsoft.XLANGs.Core.StopConditions.Blocked;
                    case 14:
                        if ((this.PreProgressInc(segment, context, 15) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        // Cleanup order: correlation, inbound message, then the ports in reverse
                        // order of their creation, then the nested scope's Finally and fields, and
                        // finally the service scope's fields.
                        if(((null != serviceScope) 
                                    && (null != serviceScope.__ConvoyCS)))
                        {
                            serviceScope.__ConvoyCS = default(Microsoft.XLANGs.Core.Correlation);
                        }
                        // The inbound message is unreferenced before its field is cleared, which
                        // balances the RefMessage in case 3.
                        if(((null != serviceScope) 
                                    && (null != serviceScope.__InboundMessage)))
                        {
                            serviceScope.UnrefMessage(serviceScope.__InboundMessage);
                            serviceScope.__InboundMessage = default(__messagetype_System_Xml_XmlDocument);
                        }
                        // Each port is closed against the service scope and its field is set to
                        // default, so a second pass over this case skips ports that are already
                        // closed.
                        if((null != FaultProcessing))
                        {
                            FaultProcessing.Close(serviceScope, segment);
                            FaultProcessing = default(FaultProcessingType);
                        }
                        if((null != PublishingDirect))
                        {
                            PublishingDirect.Close(serviceScope, segment);
                            PublishingDirect = default(XmlDocumentPortType);
                        }
                        if((null != DocumentProcessing))
                        {
                            DocumentProcessing.Close(serviceScope, segment);
                            DocumentProcessing = default(XmlDocumentPortType);
                        }
                        // The tracking event is fired before the nested scope's Finally, so it is
                        // reported while that scope's variables still hold values.
                        this.Tracker.FireEvent(__eventLocations[75], __eventData[20], _stateMgrs[1].TrackDataStream);
                        // The nested scope's Finally runs before its variables and messages are
                        // cleared below.
                        itineraryScope.Finally();
                        if((null != itineraryScope))
                        {
                            itineraryScope.__inputMessages = default(Microsoft.XLANGs.Pipeline.SendPipelineInputMessages);
                        }
                        if((null != itineraryScope))
                        {
                            itineraryScope.__itinerary = default(SerializableItineraryWrapper);
                        }
                        if((null != itineraryScope))
                        {
                            itineraryScope.__itineraryStep = default(SerializableItineraryStepWrapper);
                        }
                        if((null != itineraryScope))
                        {
                            itineraryScope.__resolver = default(string);
                        }
                        if((null != itineraryScope))
                        {
                            itineraryScope.__resolutionDictionary = default(ESB.Extensions.Resolution.ResolutionDictionary);
                        }
                        if((null != itineraryScope))
                        {
                            itineraryScope.__resolvers = default(ResolverCollection);
                        }
                        // Messages are unreferenced before their fields are reset, and only when
                        // present. A scope that never produced an outbound or fault message skips
                        // these steps.
                        if(((null != itineraryScope) 
                                    && (null != itineraryScope.__OutboundMessage)))
                        {
                            itineraryScope.UnrefMessage(itineraryScope.__OutboundMessage);
                            itineraryScope.__OutboundMessage = default(__messagetype_System_Xml_XmlDocument);
                        }
                        if(((null != itineraryScope) 
                                    && (null != itineraryScope.__FaultMessage)))
                        {
                            itineraryScope.UnrefMessage(itineraryScope.__FaultMessage);
                            itineraryScope.__FaultMessage = default(FaultMsgType);
                        }
                        // The service scope has its own copies of the same variables and of the
                        // outbound and fault messages, separate from the nested scope's fields, so
                        // they are cleared here as well.
                        if((null != serviceScope))
                        {
                            serviceScope.__inputMessages = default(Microsoft.XLANGs.Pipeline.SendPipelineInputMessages);
                        }
                        if((null != serviceScope))
                        {
                            serviceScope.__itinerary = default(SerializableItineraryWrapper);
                        }
                        if((null != serviceScope))
                        {
                            serviceScope.__itineraryStep = default(SerializableItineraryStepWrapper);
                        }
                        if((null != serviceScope))
                        {
                            serviceScope.__resolver = default(string);
                        }
                        if((null != serviceScope))
                        {
                            serviceScope.__resolutionDictionary = default(ESB.Extensions.Resolution.ResolutionDictionary);
                        }
                        if((null != serviceScope))
                        {
                            serviceScope.__resolvers = default(ResolverCollection);
                        }
                        if(((null != serviceScope) 
                                    && (null != serviceScope.__OutboundMessage)))
                        {
                            serviceScope.UnrefMessage(serviceScope.__OutboundMessage);
                            serviceScope.__OutboundMessage = default(__messagetype_System_Xml_XmlDocument);
                        }
                        if(((null != serviceScope) 
                                    && (null != serviceScope.__FaultMessage)))
                        {
                            serviceScope.UnrefMessage(serviceScope.__FaultMessage);
                            serviceScope.__FaultMessage = default(FaultMsgType);
                        }
                        // The breakpoint check comes after all cleanup, so a debugger sees the
                        // scope already emptied, and resuming continues at case 15.
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 15;
                        break;
                    case 15:
                        if ((this.PreProgressInc(segment, context, 16) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        this.Tracker.FireEvent(__eventLocations[3], __eventData[24], _stateMgrs[1].TrackDataStream);
                        if ((this.IsDebugged == true)) {
                            return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                        }
                        progress = 16;
                        break;
                    case 16:
                        // The same commit gate as in the root: while it fails, progress stays at
                        // 16 and the segment reports Blocked.
                        if ((serviceScope.CleanupAndPrepareToCommit(segment) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Blocked;
                        }
                        if ((this.PostProgressInc(segment, context, 17) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        progress = 17;
                        break;
                    case 17:
                        if ((this.PreProgressInc(segment, context, 18) == false)) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                        // Progress is recorded as 18 before OnCommit runs, so a resume after this
                        // point goes straight to segment completion.
                        serviceScope.OnCommit();
                        progress = 18;
                        break;
                    case 18:
                        // The segment is marked done before segment 0 is told, through
                        // PredecessorDone, that this segment has finished.
                        segment.SegmentDone();
                        _segments[0].PredecessorDone(this);
                        return Microsoft.XLANGs.Core.StopConditions.Completed;
                    // Progress values past 18 mean the body has already finished.
                    default:
                        return Microsoft.XLANGs.Core.StopConditions.Completed;
                }
            }
        }
    }
}
