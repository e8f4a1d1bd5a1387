/*
 * Runs the service's first segment as a resumable state machine. The segment's stored progress
 * picks the step to run, and each step sets the next progress value before looping, so a call that
 * stops early re-enters at the recorded step. The steps clear the service-scope variables, receive
 * one XML message through the DocumentProcessing port and create fresh itinerary, step, resolver
 * and resolution objects. Control then passes to the itinerary transaction scope in state-manager
 * slot 2 and the segment blocks. When resumed, it releases messages, ports and scope variables,
 * checkpoints, commits and reports completion to segment 0.
 */
#pragma warning disable 162, 219, 414

namespace ESB.Extensions.Services {
  using System;
  using System.Web;
  using ESB.Extensions.Components;
  using ESB.Extensions.Resolution;
  using Microsoft.Practices.ESB.Itinerary;
  using Microsoft.XLANGs.BaseTypes;
  using Microsoft.XLANGs.RuntimeTypes;
  using Microsoft.XLANGs.Core;
  using Microsoft.BizTalk.XLANGs.BTXEngine;

  internal sealed partial class ReceivePipelineService : BTXService {
    
    //Segment: 1
    public Microsoft.XLANGs.Core.StopConditions segment1(Microsoft.XLANGs.Core.StopConditions stopOn) {
      Microsoft.XLANGs.Core.Envelope __InitEnvelope_0 = null;
      // State-manager slots are fixed: 0 is the root, 1 is the service scope and 2 is the
      // itinerary scope. Slot 1 is cast twice, once as the Context and once as the typed scope, so
      // both locals refer to the same object.
      Microsoft.XLANGs.Core.Segment __Segment = this._segments[1];
      Microsoft.XLANGs.Core.Context __Context = ((Microsoft.XLANGs.Core.Context)(this._stateMgrs[1]));
      __ReceivePipelineService_root_0 root = ((__ReceivePipelineService_root_0)(this._stateMgrs[0]));
      __ReceivePipelineService_1 serviceScope = ((__ReceivePipelineService_1)(this._stateMgrs[1]));
      // Before step 14 runs, slot 2 may not hold this activation's scope yet. On a call that
      // resumes at step 15 or later, it holds the instance that step 14 stored.
      __TxItinerary_2 itineraryScope = ((__TxItinerary_2)(this._stateMgrs[2]));
      Microsoft.XLANGs.RuntimeTypes.EventData __EventData;
      
      // Progress is read only once per call; after that, the local value drives the switch from
      // one case to the next.
      int __Progress = __Segment.Progress;
      while (true) {
        switch (__Progress) {
          
          case 0: // regular start
            serviceScope.__hasNextStep = false;
            serviceScope.__itinerary = null;
            serviceScope.__itineraryStep = null;
            serviceScope.__resolvers = null;
            serviceScope.__resolver = null;
            serviceScope.__resolutionDictionary = null;
            serviceScope.__resolution = null;
            serviceScope.__fromSecondResolver = false;
            __Context.PrologueCompleted = true;
            // A false return from PostProgressInc or PreProgressInc ends the call with Paused. The
            // next call restarts from the progress stored on the segment, not from this local.
            if (!this.PostProgressInc(__Segment, __Context, 1)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 1;
            break;
          
          case 1: // SIGNALEVENT
            if (!this.PreProgressInc(__Segment, __Context, 2)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            this.Tracker.FireEvent(__eventLocations[0], __eventData[0], _stateMgrs[1].TrackDataStream);
            // Under a debugger, the call stops here with InBreakpoint after the event has been
            // fired.
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 2;
            break;
          
          case 2: // SIGNALEVENT
            if (!this.PreProgressInc(__Segment, __Context, 3)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            this.Tracker.FireEvent(__eventLocations[1], __eventData[1], _stateMgrs[1].TrackDataStream);
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 3;
            break;
          
          case 3: // RECEIVE
            // If no message matches the subscription yet, the call returns Blocked without
            // advancing, so step 3 is tried again on the next call.
            if (!DocumentProcessing.GetMessageId(root.__subWrapper0.getSubscription(this), __Segment, __Context, out __InitEnvelope_0)) {
              return Microsoft.XLANGs.Core.StopConditions.Blocked;
            }
            // A message left from an earlier pass is unreferenced before it is replaced, which
            // keeps the context's reference count balanced.
            if (serviceScope.__InboundMessage != null) {
              __Context.UnrefMessage(serviceScope.__InboundMessage);
            }
            serviceScope.__InboundMessage = new __messagetype_System_Xml_XmlDocument("InboundMessage", serviceScope);
            __Context.RefMessage(serviceScope.__InboundMessage);
            // The message is filled from the received envelope and registered under the service
            // context, slot 1.
            DocumentProcessing.ReceiveMessage(0, __InitEnvelope_0, serviceScope.__InboundMessage, null, ((Microsoft.XLANGs.Core.Context)(this._stateMgrs[1])), __Segment);
            // After its single receive, the port is closed and set to null, so this activation
            // takes no further messages from it.
            if (DocumentProcessing != null) {
              DocumentProcessing.Close(__Context, __Segment);
              DocumentProcessing = null;
            }
            if (!this.PostProgressInc(__Segment, __Context, 4)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 4;
            break;
          
          case 4: // SIGNALEVENT
            if (!this.PreProgressInc(__Segment, __Context, 5)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            // This tracking event marks the end of the receive and carries the received message
            // and the port name.
            __EventData = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Receive);
            __EventData.Messages.Add(serviceScope.__InboundMessage);
            __EventData.PortName = "DocumentProcessing";
            this.Tracker.FireEvent(__eventLocations[2], __EventData, _stateMgrs[1].TrackDataStream);
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 5;
            break;
          
          case 5: // ASSIGNMENT
            serviceScope.__hasNextStep = true;
            if (!this.PostProgressInc(__Segment, __Context, 6)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 6;
            break;
          
          case 6: // ASSIGNMENT
            // Each object is created in its own numbered step. A resume after step 6, for example,
            // starts at step 7 and does not create the itinerary wrapper again.
            serviceScope.__itinerary = new Microsoft.Practices.ESB.Itinerary.SerializableItineraryWrapper();
            if (!this.PostProgressInc(__Segment, __Context, 7)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 7;
            break;
          
          case 7: // ASSIGNMENT
            serviceScope.__itineraryStep = new Microsoft.Practices.ESB.Itinerary.SerializableItineraryStepWrapper();
            if (!this.PostProgressInc(__Segment, __Context, 8)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 8;
            break;
          
          case 8: // ASSIGNMENT
            serviceScope.__resolvers = new Microsoft.Practices.ESB.Itinerary.ResolverCollection();
            if (!this.PostProgressInc(__Segment, __Context, 9)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 9;
            break;
          
          case 9: // ASSIGNMENT
            serviceScope.__resolver = "";
            if (!this.PostProgressInc(__Segment, __Context, 10)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 10;
            break;
          
          case 10: // ASSIGNMENT
            serviceScope.__resolutionDictionary = new ESB.Extensions.Resolution.ResolutionDictionary();
            if (!this.PostProgressInc(__Segment, __Context, 11)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 11;
            break;
          
          case 11: // ASSIGNMENT
            serviceScope.__resolution = new ESB.Extensions.Resolutions.ReceivePipelineServiceResolution();
            if (!this.PostProgressInc(__Segment, __Context, 12)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 12;
            break;
          
          case 12: // ASSIGNMENT
            serviceScope.__fromSecondResolver = false;
            if (!this.PostProgressInc(__Segment, __Context, 13)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 13;
            break;
          
          case 13: // SIGNALEVENT
            if (!this.PreProgressInc(__Segment, __Context, 14)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            this.Tracker.FireEvent(__eventLocations[4], __eventData[2], _stateMgrs[1].TrackDataStream);
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 14;
            break;
          
          case 14: // START
            // Each time step 14 runs, it builds a new transaction scope bound to this service
            // instance.
            itineraryScope = new __TxItinerary_2(this);
            // Slot 2 is replaced with the new transaction context, so a resumed call reads it back
            // into itineraryScope.
            this._stateMgrs[2] = itineraryScope;
            if (!this.PostProgressInc(__Segment, __Context, 15)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 15;
            break;
          
          case 15: // CALLRULE
            // After the itinerary scope starts, progress is set to 16 and the call returns
            // Blocked. Step 16 runs only when the runtime calls this segment again.
            __Context.StartContext(__Segment, itineraryScope);
            if (!this.PostProgressInc(__Segment, __Context, 16)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            return Microsoft.XLANGs.Core.StopConditions.Blocked;
          
          case 16: // Transaction done
            if (!this.PreProgressInc(__Segment, __Context, 17)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            // Cleanup after the scope ends releases the inbound message and closes the fault port.
            // It then fires the end-of-scope event, runs the scope's Finally and clears the
            // variables of both scopes.
            if (serviceScope != null && serviceScope.__InboundMessage != null) {
              __Context.UnrefMessage(serviceScope.__InboundMessage);
              serviceScope.__InboundMessage = null;
            }
            if (FaultProcessing != null) {
              FaultProcessing.Close(__Context, __Segment);
              FaultProcessing = null;
            }
            this.Tracker.FireEvent(__eventLocations[77], __eventData[14], _stateMgrs[1].TrackDataStream);
            itineraryScope.Finally();
            if (itineraryScope != null) {
              itineraryScope.__resolution = null;
              itineraryScope.__resolutionDictionary = null;
              itineraryScope.__resolver = null;
              itineraryScope.__resolvers = null;
              itineraryScope.__itineraryStep = null;
              itineraryScope.__itinerary = null;
              // The itinerary scope's fault message is unreferenced through that scope itself,
              // while the service scope's fault message below is unreferenced through the service
              // Context.
              if (itineraryScope.__FaultMessage != null) {
                itineraryScope.UnrefMessage(itineraryScope.__FaultMessage);
                itineraryScope.__FaultMessage = null;
              }
            }
            if (serviceScope != null) {
              serviceScope.__resolution = null;
              serviceScope.__resolutionDictionary = null;
              serviceScope.__resolver = null;
              serviceScope.__resolvers = null;
              serviceScope.__itineraryStep = null;
              serviceScope.__itinerary = null;
              if (serviceScope.__FaultMessage != null) {
                __Context.UnrefMessage(serviceScope.__FaultMessage);
                serviceScope.__FaultMessage = null;
              }
            }
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 17;
            break;
          
          case 17: // SIGNALEVENT
            if (!this.PreProgressInc(__Segment, __Context, 18)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            this.Tracker.FireEvent(__eventLocations[3], __eventData[20], _stateMgrs[1].TrackDataStream);
            if (base.IsDebugged) return Microsoft.XLANGs.Core.StopConditions.InBreakpoint;
            __Progress = 18;
            break;
          
          case 18: // CHECKPOINT
            // If cleanup and commit preparation cannot finish yet, the call returns Blocked and
            // step 18 is retried on the next call.
            if (!__Context.CleanupAndPrepareToCommit(__Segment)) {
              return Microsoft.XLANGs.Core.StopConditions.Blocked;
            }
            if (!this.PostProgressInc(__Segment, __Context, 19)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            __Progress = 19;
            break;
          
          case 19: // COMMIT
            if (!this.PreProgressInc(__Segment, __Context, 20)) return Microsoft.XLANGs.Core.StopConditions.Paused;
            // Progress moves to 20 before OnCommit, so after the commit the loop goes straight to
            // the finishing step.
            __Context.OnCommit();
            __Progress = 20;
            break;
          
          case 20: // FINISHED
            // The segment is marked done and segment 0 is told that its predecessor has finished.
            __Segment.SegmentDone();
            this._segments[0].PredecessorDone(this);
            return Microsoft.XLANGs.Core.StopConditions.Completed;
          
          default:
            // Any progress value past 20 is treated as already complete.
            return Microsoft.XLANGs.Core.StopConditions.Completed;
        }
      }
    }
  }
}
