/*
 * Runs one resumable scope of a service that reads an itinerary from the inbound message, takes
 * the current step's resolvers, resolves the first one into a pipeline resolution and itinerary
 * XML, and then starts a nested scope that executes the receive pipeline. Each numbered block runs
 * only while the saved progress is at or below its number, so re-entering after a pause or block
 * skips finished steps. State passes through three state managers: scope 1 holds the shared
 * variables, scope 2 gets copies of them, and scope 3 is the nested pipeline scope. The define
 * keeps the Trace.WriteLine calls below compiled in.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;
using ESB.Extensions.Resolution;
using ESB.Extensions.Resolutions;
using Microsoft.Practices.ESB.Itinerary;
using Microsoft.XLANGs.Core;
using Microsoft.XLANGs.BaseTypes;

namespace ESB.Extensions.Services {
    internal sealed partial class ReceivePipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {

        /// <summary>
        /// Advances the scope from its saved progress value until it finishes, pauses, blocks or
        /// hits a breakpoint, and returns which of these happened. A false result from
        /// PreProgressInc or PostProgressInc returns Paused, and the next call resumes at the first
        /// block whose number is at or above the recorded progress.
        /// </summary>
        public Microsoft.XLANGs.Core.StopConditions segment2(Microsoft.XLANGs.Core.StopConditions stopOn) {
            Microsoft.XLANGs.Core.Segment segment = _segments[2];
            // The context and the scope-2 instance are the same object, read from _stateMgrs[2]
            // under two types.
            Microsoft.XLANGs.Core.Context context = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[2]));
            ReceivePipelineService.__ReceivePipelineService_1 __ReceivePipelineService_1_Instance = ((ReceivePipelineService.__ReceivePipelineService_1)(_stateMgrs[1]));
            ReceivePipelineService.__TxItinerary_2 __TxItinerary_2_Instance = ((ReceivePipelineService.__TxItinerary_2)(_stateMgrs[2]));
            // On first entry this value is replaced at step 31; on re-entry at step 33 it is the
            // nested scope instance stored there.
            ReceivePipelineService.__TxExecuteReceivePipeline_3 __TxExecuteReceivePipeline_3_Instance = ((ReceivePipelineService.__TxExecuteReceivePipeline_3)(_stateMgrs[3]));
            int progress = segment.Progress;
            // Any progress outside 0 to 40 means the scope has nothing left to run, so it reports
            // Completed at once.
            if (((progress < 0) || (progress > 40))) {
                return Microsoft.XLANGs.Core.StopConditions.Completed;
            }
            if ((progress == 0)) {
                // Step 0 is the prologue: it seeds the scope's local variables from scope 1's
                // values before anything else reads them.
                __TxItinerary_2_Instance.__newItineraryString1 = null;
                __TxItinerary_2_Instance.__itinerary = __ReceivePipelineService_1_Instance.__itinerary;
                __TxItinerary_2_Instance.__itineraryStep = __ReceivePipelineService_1_Instance.__itineraryStep;
                __TxItinerary_2_Instance.__hasNextStep = __ReceivePipelineService_1_Instance.__hasNextStep;
                __TxItinerary_2_Instance.__resolvers = __ReceivePipelineService_1_Instance.__resolvers;
                __TxItinerary_2_Instance.__resolver = __ReceivePipelineService_1_Instance.__resolver;
                __TxItinerary_2_Instance.__resolutionDictionary = __ReceivePipelineService_1_Instance.__resolutionDictionary;
                __TxItinerary_2_Instance.__resolution = __ReceivePipelineService_1_Instance.__resolution;
                __TxItinerary_2_Instance.__fromSecondResolver = __ReceivePipelineService_1_Instance.__fromSecondResolver;
                __TxItinerary_2_Instance.__FaultMessage = __ReceivePipelineService_1_Instance.__FaultMessage;
                // The fault message is only referenced in this context when scope 1 already holds
                // one.
                if ((__TxItinerary_2_Instance.__FaultMessage != null)) {
                    context.RefMessage(__TxItinerary_2_Instance.__FaultMessage);
                }
                context.PrologueCompleted = true;
                if ((this.PostProgressInc(segment, context, 1) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 1)) {
                // Sets the itinerary string to empty, so a later read finds an empty string
                // instead of null until step 22 fills it.
                __TxItinerary_2_Instance.__newItineraryString1 = "";
                if ((this.PostProgressInc(segment, context, 2) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 2)) {
                if ((this.PreProgressInc(segment, context, 3) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // Tracking-only steps like this one advance progress before firing their event, so
                // a resume does not fire the event twice; under a debugger they stop in a
                // breakpoint afterwards.
                this.Tracker.FireEvent(__eventLocations[7], __eventData[3], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 3)) {
                // Builds the itinerary object model from a wrapper around scope 1's inbound
                // message; steps 5 to 11 rely on it being set.
                __TxItinerary_2_Instance.__itinerary.Itinerary = Microsoft.Practices.ESB.Itinerary.ItineraryOMFactory.Create(this.CreateMessageWrapperForUserCode(__ReceivePipelineService_1_Instance.__InboundMessage));
                if ((this.PostProgressInc(segment, context, 4) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 4)) {
                if ((this.PreProgressInc(segment, context, 5) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[8], __eventData[4], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 5)) {
                // Reads the current step from the itinerary against the same inbound message;
                // steps 7 to 11 read its service name, type, itinerary and resolvers.
                __TxItinerary_2_Instance.__itineraryStep.ItineraryStep = __TxItinerary_2_Instance.__itinerary.Itinerary.GetItineraryStep(this.CreateMessageWrapperForUserCode(__ReceivePipelineService_1_Instance.__InboundMessage));
                if ((this.PostProgressInc(segment, context, 6) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 6)) {
                // Records whether the itinerary has a further service after this one.
                __TxItinerary_2_Instance.__hasNextStep = __TxItinerary_2_Instance.__itinerary.Itinerary.HasNextService();
                if ((this.PostProgressInc(segment, context, 7) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 7)) {
                // Steps 7 to 9 only write diagnostic trace lines and change no state.
                System.Diagnostics.Trace.WriteLine(("ServiceName: " 
                                + __TxItinerary_2_Instance.__itineraryStep.ItineraryStep.ServiceName));
                if ((this.PostProgressInc(segment, context, 8) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 8)) {
                System.Diagnostics.Trace.WriteLine(("ServiceType: " 
                                + System.Convert.ToString(__TxItinerary_2_Instance.__itineraryStep.ItineraryStep.ServiceType)));
                if ((this.PostProgressInc(segment, context, 9) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 9)) {
                System.Diagnostics.Trace.WriteLine(("Itinerary: " 
                                + __TxItinerary_2_Instance.__itineraryStep.ItineraryStep.Itinerary.ToString()));
                if ((this.PostProgressInc(segment, context, 10) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 10)) {
                if ((this.PreProgressInc(segment, context, 11) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[9], __eventData[3], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 11)) {
                // The step's resolver collection is used below both as a count and as an
                // enumerator.
                __TxItinerary_2_Instance.__resolvers = __TxItinerary_2_Instance.__itineraryStep.ItineraryStep.ResolverCollection;
                if ((this.PostProgressInc(segment, context, 12) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 12)) {
                if ((this.PreProgressInc(segment, context, 13) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[10], __eventData[4], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 13)) {
                System.Diagnostics.Trace.WriteLine(("    Resolver Collection Count: " 
                                + System.Convert.ToString(__TxItinerary_2_Instance.__resolvers.Count)));
                if ((this.PostProgressInc(segment, context, 14) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 14)) {
                if ((this.PreProgressInc(segment, context, 15) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[11], __eventData[5], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 15)) {
                // With at least one resolver the scope continues at step 16. With a count of 0 it
                // records progress 35 and sets the local progress to 35 too, so every block
                // numbered 16 to 34 is skipped and step 36 throws.
                if ((__TxItinerary_2_Instance.__resolvers.Count > 0)) {
                    if ((this.PostProgressInc(segment, context, 16) == false)) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                }
                else {
                    if ((this.PostProgressInc(segment, context, 35) == false)) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Without this local assignment the blocks for steps 16 to 34 would still run
                    // in this call, because their checks compare against the old local progress.
                    progress = 35;
                }
            }
            if ((progress <= 16)) {
                if ((this.PreProgressInc(segment, context, 17) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[12], __eventData[3], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 17)) {
                // The first MoveNext places the enumerator on the first resolver; the count check
                // above means there is one.
                __TxItinerary_2_Instance.__resolvers.MoveNext();
                if ((this.PostProgressInc(segment, context, 18) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 18)) {
                if ((this.PreProgressInc(segment, context, 19) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[13], __eventData[4], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 19)) {
                __TxItinerary_2_Instance.__resolver = __TxItinerary_2_Instance.__resolvers.Current;
                if ((this.PostProgressInc(segment, context, 20) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 20)) {
                // Resolves the first resolver against the inbound message into a dictionary; steps
                // 21 and 22 read their values from it.
                __TxItinerary_2_Instance.__resolutionDictionary = ESB.Extensions.Resolution.ResolutionManager.Resolve(this.CreateMessageWrapperForUserCode(__ReceivePipelineService_1_Instance.__InboundMessage), __TxItinerary_2_Instance.__resolver);
                if ((this.PostProgressInc(segment, context, 21) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 21)) {
                // Looks the pipeline resolution up under its full type name and casts it to that
                // type.
                __TxItinerary_2_Instance.__resolution = ((ESB.Extensions.Resolutions.ReceivePipelineServiceResolution)(__TxItinerary_2_Instance.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.ReceivePipelineServiceResolution")));
                if ((this.PostProgressInc(segment, context, 22) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 22)) {
                // Keeps the itinerary XML string taken from the same resolution dictionary.
                __TxItinerary_2_Instance.__newItineraryString1 = __TxItinerary_2_Instance.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml");
                if ((this.PostProgressInc(segment, context, 23) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 23)) {
                if ((this.PreProgressInc(segment, context, 24) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[14], __eventData[5], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 24)) {
                // A second MoveNext tests for another resolver. With exactly one, it returns false
                // and the scope jumps to 29, leaving the second-resolver flag as copied from scope
                // 1. With two or more, steps 25 to 28 run.
                if ((__TxItinerary_2_Instance.__resolvers.MoveNext() == false)) {
                    if ((this.PostProgressInc(segment, context, 29) == false)) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                    // Matches the recorded progress so steps 25 to 28 are skipped in this same
                    // call.
                    progress = 29;
                }
                else {
                    if ((this.PostProgressInc(segment, context, 25) == false)) {
                        return Microsoft.XLANGs.Core.StopConditions.Paused;
                    }
                }
            }
            if ((progress <= 25)) {
                if ((this.PreProgressInc(segment, context, 26) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[15], __eventData[3], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 26)) {
                // Keeps the second resolver as the current one; it is not passed to
                // ResolutionManager.Resolve in this method.
                __TxItinerary_2_Instance.__resolver = __TxItinerary_2_Instance.__resolvers.Current;
                if ((this.PostProgressInc(segment, context, 27) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 27)) {
                if ((this.PreProgressInc(segment, context, 28) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[16], __eventData[4], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 28)) {
                // Marks that a second resolver was found. Both branches of step 24 meet again at
                // step 29.
                __TxItinerary_2_Instance.__fromSecondResolver = true;
                if ((this.PostProgressInc(segment, context, 29) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 29)) {
                if ((this.PreProgressInc(segment, context, 30) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[17], __eventData[6], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 30)) {
                if ((this.PreProgressInc(segment, context, 31) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[18], __eventData[2], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 31)) {
                // Creates the nested pipeline scope and registers it in slot 3, so the local copy
                // read at the top of the method finds it when the method runs again.
                __TxExecuteReceivePipeline_3_Instance = new __TxExecuteReceivePipeline_3(this);
                _stateMgrs[3] = __TxExecuteReceivePipeline_3_Instance;
                if ((this.PostProgressInc(segment, context, 32) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 32)) {
                // Starts the nested scope and then returns Blocked once progress is at 33. The
                // segment waits while the nested scope runs and resumes at step 33 afterwards.
                __TxItinerary_2_Instance.StartContext(segment, __TxExecuteReceivePipeline_3_Instance);
                if ((this.PostProgressInc(segment, context, 33) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                return Microsoft.XLANGs.Core.StopConditions.Blocked;
            }
            if ((progress <= 33)) {
                if ((this.PreProgressInc(segment, context, 34) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // Runs after the nested scope ends: it calls that scope's Finally, clears its
                // resolution dictionary, and releases the output messages held by the nested scope
                // and by scope 1.
                this.Tracker.FireEvent(__eventLocations[67], __eventData[14], _stateMgrs[2].TrackDataStream);
                __TxExecuteReceivePipeline_3_Instance.Finally();
                if ((__TxExecuteReceivePipeline_3_Instance != null)) {
                    __TxExecuteReceivePipeline_3_Instance.__resolutionDictionary = null;
                }
                if (((__TxExecuteReceivePipeline_3_Instance != null) 
                            && (__TxExecuteReceivePipeline_3_Instance.__OutputMessage != null))) {
                    // Each message is unreferenced and its field nulled, so a later pass through
                    // this cleanup sees null and skips it.
                    __TxExecuteReceivePipeline_3_Instance.UnrefMessage(__TxExecuteReceivePipeline_3_Instance.__OutputMessage);
                    __TxExecuteReceivePipeline_3_Instance.__OutputMessage = null;
                }
                if (((__ReceivePipelineService_1_Instance != null) 
                            && (__ReceivePipelineService_1_Instance.__OutputMessage != null))) {
                    __ReceivePipelineService_1_Instance.UnrefMessage(__ReceivePipelineService_1_Instance.__OutputMessage);
                    __ReceivePipelineService_1_Instance.__OutputMessage = null;
                }
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 34)) {
                // The success path jumps straight to 37 and sets the local progress too, so the
                // no-resolver error at 35 and 36 is never reached from here.
                if ((this.PostProgressInc(segment, context, 37) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                progress = 37;
            }
            if ((progress <= 35)) {
                if ((this.PreProgressInc(segment, context, 36) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                this.Tracker.FireEvent(__eventLocations[68], __eventData[15], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 36)) {
                // Reached only through the empty-resolver branch of step 15; the scope ends with
                // this exception instead of committing.
                throw new System.ApplicationException("There were no resolvers associated with this service config.");
            }
            if ((progress <= 37)) {
                if ((this.PreProgressInc(segment, context, 38) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                if ((__TxItinerary_2_Instance != null)) {
                    // Clears the itinerary string before the closing event and the commit.
                    __TxItinerary_2_Instance.__newItineraryString1 = null;
                }
                this.Tracker.FireEvent(__eventLocations[69], __eventData[6], _stateMgrs[2].TrackDataStream);
                if (this.IsDebugged) {
                    return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
                }
            }
            if ((progress <= 38)) {
                // When cleanup cannot finish yet the segment returns Blocked without advancing, so
                // the next call retries step 38.
                if ((context.CleanupAndPrepareToCommit(segment) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Blocked;
                }
                if ((this.PostProgressInc(segment, context, 39) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
            }
            if ((progress <= 39)) {
                if ((this.PreProgressInc(segment, context, 40) == false)) {
                    return Microsoft.XLANGs.Core.StopConditions.Paused;
                }
                // Commits the scope's context once progress has been advanced to 40.
                context.OnCommit();
            }
            // Marks this segment finished and tells segment 1 that its predecessor is done, so the
            // outer scope can continue.
            segment.SegmentDone();
            _segments[1].PredecessorDone(this);
            return Microsoft.XLANGs.Core.StopConditions.Completed;
        }
    }
}
