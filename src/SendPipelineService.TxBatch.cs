/*
 * Gathers the remaining messages of a batch convoy into a shared list and handles the end of that
 * batch scope, whether it ends on the last-message property or on a timeout. segment3 and segment4
 * are resumable state machines: each call switches on segment.Progress, and each step moves
 * Progress on through PostProgressInc or PreProgressInc. When a step returns Paused, Blocked,
 * MayYield or InBreakpoint, control goes back to the engine, and the next call picks up at the
 * stored step. Both methods work on the TxBatch scope state in _stateMgrs[3], which also serves as
 * their Context. segment3 also reads the itinerary scope in _stateMgrs[2] and the root's
 * subscription in _stateMgrs[0]. segment3 loops until __isLastMessageInBatch or __timeoutOccurred
 * is set, then commits the scope and signals segment 2; segment4 is the catch path that sets
 * __timeoutOccurred.
 */
namespace ESB.Extensions.Services {
    using System;
    using ESB.Extensions.Schemas;
    using Microsoft.XLANGs.BaseTypes;

    internal sealed partial class SendPipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {

        /// <summary>
        /// Body of the TxBatch scope: receives the further messages of the convoy into the batch
        /// list until the last message of the batch has arrived. The scope's deadline raises a
        /// TimeoutException, which segment4 catches; either way segment2 goes on with the messages
        /// gathered so far.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment3(Microsoft.XLANGs.Core.StopConditions stopOn) {
            // Filled by GetMessageId in step 8 and consumed by ReceiveMessage in the same call, so
            // it need not outlive a return.
            Microsoft.XLANGs.Core.Envelope envelope = null;
            Microsoft.XLANGs.Core.Segment segment = _segments[3];
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[3]));
            // The same _stateMgrs[3] object as context, seen here as the TxBatch scope so its
            // variables can be read and written.
            SendPipelineService.__TxBatch_3 batchScope = ((SendPipelineService.__TxBatch_3)(this._stateMgrs[3]));
            SendPipelineService.__TxItinerary_2 itineraryScope = ((SendPipelineService.__TxItinerary_2)(this._stateMgrs[2]));
            SendPipelineService.__SendPipelineService_root_0 root = ((SendPipelineService.__SendPipelineService_root_0)(this._stateMgrs[0]));
            Microsoft.XLANGs.RuntimeTypes.EventData eventData;
            // Each turn runs one step: the step either advances Progress and breaks back here, or
            // returns a stop condition and resumes at the stored Progress on the next call.
            for (;;) {
                switch (segment.Progress) {
                    case 0:
                    // The prologue copies the itinerary scope's variables in. The list is the same
                    // object, so every message added here is in the batch segment2 sorts.
                    batchScope.__InboundMessage = null;
                    batchScope.__msgList = itineraryScope.__msgList;
                    batchScope.__resolution = itineraryScope.__resolution;
                    batchScope.__resolutionDictionary = itineraryScope.__resolutionDictionary;
                    // Because the flag is copied in, a batch whose first message was already the
                    // last skips the loop entirely: step 3 sees true and goes straight to step 40.
                    batchScope.__isLastMessageInBatch = itineraryScope.__isLastMessageInBatch;
                    context.PrologueCompleted = true;
                    if ((false == this.PostProgressInc(segment, context, 1))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 1:
                    // Reset on each entry to the scope; segment4 is the only step here that sets
                    // it to true.
                    batchScope.__timeoutOccurred = false;
                    if ((false == this.PostProgressInc(segment, context, 2))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 2:
                    // PreProgressInc points Progress at step 3 before the tracking event fires, so
                    // a breakpoint return resumes at the loop head instead of firing the event
                    // again.
                    if ((false == this.PreProgressInc(segment, context, 3))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(__eventLocations[25], __eventData[10], this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 3:
                    // Loop head: every pass returns here, and the loop ends once the timeout flag or
                    // the last-message flag is set.
                    if (((false == batchScope.__timeoutOccurred) && (false == batchScope.__isLastMessageInBatch))) {
                        if ((false == this.PostProgressInc(segment, context, 4))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        // Exit path: step 40 starts the scope's commit sequence.
                        if ((false == this.PostProgressInc(segment, context, 40))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 4:
                    if ((false == this.PreProgressInc(segment, context, 8))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(__eventLocations[26], __eventData[11], this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 8:
                    // Waits for the next message of the convoy; the session delivers it to the
                    // subscription that follows ConvoyCS.
                    if ((false == DocumentProcessing.GetMessageId(root.__subWrapper1.getSubscription(this), segment, batchScope, out envelope))) {
                        // Blocked leaves Progress at 8, so the next call waits again on the same
                        // subscription until a message can be taken.
                        return Microsoft.XLANGs.Core.StopConditions.Blocked;
                    }
                    // Releases the previous pass's message before the variable is replaced, so
                    // only the current message stays referenced through __InboundMessage.
                    if ((null != batchScope.__InboundMessage)) {
                        batchScope.UnrefMessage(batchScope.__InboundMessage);
                    }
                    batchScope.__InboundMessage = new __messagetype_System_Xml_XmlDocument("InboundMessage", batchScope);
                    batchScope.RefMessage(batchScope.__InboundMessage);
                    // Fills the freshly created message from the envelope just obtained for the
                    // subscription.
                    DocumentProcessing.ReceiveMessage(0, envelope, batchScope.__InboundMessage, null, batchScope, segment);
                    if ((false == this.PostProgressInc(segment, context, 9))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 9:
                    // Progress moves to 10 before the end-of-receive tracking event, so a
                    // breakpoint here does not repeat the event on resumption.
                    if ((false == this.PreProgressInc(segment, context, 10))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Receive));
                    eventData.Messages.Add(batchScope.__InboundMessage);
                    eventData.PortName = "DocumentProcessing";
                    this.Tracker.FireEvent(__eventLocations[28], eventData, this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 10:
                    // Appended in arrival order after whatever the list already held; a timeout
                    // before any further message leaves the list as it was on entry.
                    batchScope.__msgList.Add(base.CreateMessageWrapperForUserCode(batchScope.__InboundMessage));
                    if ((false == this.PostProgressInc(segment, context, 13))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 13:
                    // As segment2 does for the first message: when the resolver supplies a new
                    // itinerary, the message's current itinerary is advanced too.
                    if ((false == string.IsNullOrEmpty(batchScope.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml")))) {
                        if ((false == this.PostProgressInc(segment, context, 15))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 20))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 15:
                    // Returning MayYield leaves Progress at 15, so this whole step, including the
                    // commit preparation, runs again on the next call.
                    if ((false == batchScope.PrepareToPendingCommit(segment))) {
                        return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    }
                    if ((false == this.PreProgressInc(segment, context, 17))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Progress already points at step 17 when the service is started, so
                    // resumption continues with its tracking event rather than calling
                    // AdvanceItinerary again.
                    base.ExecService(batchScope, typeof(AdvanceItinerary), new object[] {
                                batchScope.__InboundMessage});
                    break;
                    case 17:
                    eventData = new Microsoft.XLANGs.RuntimeTypes.EventData((Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call));
                    eventData.Messages.Add(batchScope.__InboundMessage);
                    this.Tracker.FireEvent(__eventLocations[33], eventData, this._stateMgrs[3].TrackDataStream);
                    if ((false == this.PostProgressInc(segment, context, 20))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 20:
                    // The message that closes the batch carries IsLastMessageInBatch.
                    if ((null != batchScope.__InboundMessage.GetPropertyValue(typeof(ESB.Extensions.Schemas.IsLastMessageInBatch)))) {
                        if ((false == this.PostProgressInc(segment, context, 22))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    else {
                        if ((false == this.PostProgressInc(segment, context, 26))) {
                            return Microsoft.XLANGs.Core.StopConditions.Paused;
                        }
                    }
                    break;
                    case 22:
                    // Converts the property value to the flag: a present value of false keeps the
                    // loop running, while true ends it at the next loop head.
                    batchScope.__isLastMessageInBatch = System.Convert.ToBoolean(batchScope.__InboundMessage.GetPropertyValue(typeof(ESB.Extensions.Schemas.IsLastMessageInBatch)));
                    if ((false == this.PostProgressInc(segment, context, 26))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 26:
                    // Back to step 3, where the flags are tested before any further receive.
                    if ((false == this.PostProgressInc(segment, context, 3))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 40:
                    if ((false == this.PreProgressInc(segment, context, 41))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(__eventLocations[46], __eventData[12], this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 41:
                    // MayYield leaves Progress at 41, so cleanup and commit preparation are
                    // attempted again on the next call.
                    if ((false == batchScope.CleanupAndPrepareToCommit(segment))) {
                        return Microsoft.XLANGs.Core.StopConditions.MayYield;
                    }
                    if ((false == this.PostProgressInc(segment, context, 42))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 42:
                    if ((false == this.PreProgressInc(segment, context, 43))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Progress is already 43 when OnCommit runs, so resumption goes on to the
                    // hand-back rather than committing again.
                    batchScope.OnCommit();
                    break;
                    case 43:
                    // Hands back to segment2, which goes on at step 45 with the batch.
                    segment.SegmentDone();
                    this._segments[2].PredecessorDone(this);
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                    // Any Progress value without a case ends the segment as Completed.
                    default:
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                }
            }
        }

        /// <summary>
        /// Catch handler of TxBatch for its TimeoutException: the batch is closed by its timeout, and
        /// the catch ends normally, so segment2 goes on with the messages gathered so far.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment4(Microsoft.XLANGs.Core.StopConditions stopOn) {
            // The catch handler keeps its own progress in segment 4, but its context is the
            // TxBatch state manager, so its flag write lands in the same scope state segment3
            // reads.
            Microsoft.XLANGs.Core.Segment segment = _segments[4];
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[3]));
            SendPipelineService.__TxBatch_3 batchScope = ((SendPipelineService.__TxBatch_3)(this._stateMgrs[3]));
            for (;;) {
                switch (segment.Progress) {
                    case 0:
                    // Scope index 3 is the TxBatch scope, matching _stateMgrs[3] above.
                    base.OnBeginCatchHandler(3);
                    if ((false == this.PostProgressInc(segment, context, 1))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 1:
                    if ((false == this.PreProgressInc(segment, context, 2))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(__eventLocations[48], __eventData[18], this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 2:
                    // Writes the caught exception's message to the Trace listeners; __exc_0 is the
                    // exception this catch received.
                    System.Diagnostics.Trace.WriteLine(("Batch closed by its timeout: " + batchScope.__exc_0.Message));
                    // Sets the same field that segment3's loop head tests, marking the batch as
                    // ended by its deadline.
                    batchScope.__timeoutOccurred = true;
                    // Progress jumps from step 2 straight to step 6, the next tracked point of the
                    // handler.
                    if ((false == this.PostProgressInc(segment, context, 6))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    break;
                    case 6:
                    if ((false == this.PreProgressInc(segment, context, 7))) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    this.Tracker.FireEvent(__eventLocations[51], __eventData[19], this._stateMgrs[3].TrackDataStream);
                    if (base.IsDebugged) {
                        return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                    }
                    break;
                    case 7:
                    // Cleared before OnEndCatchHandler closes the catch for scope 3, so the scope
                    // keeps no reference to it afterwards.
                    batchScope.__exv__ = null;
                    base.OnEndCatchHandler(3, segment);
                    // The handler finishes as Completed; unlike segment3 it notifies no other
                    // segment itself.
                    segment.SegmentDone();
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                    default:
                    return Microsoft.XLANGs.Core.StopConditions.Completed;
                }
            }
        }
    }
}
