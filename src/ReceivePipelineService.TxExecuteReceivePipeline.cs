#define TRACE

namespace ESB.Extensions.Services
{
    using System;
    using System.Xml;
    using Microsoft.XLANGs.BaseTypes;
    // The static subscription binds activation to the XmlDocument operation of the
    // DocumentProcessing port. The activation predicate compares three itinerary context
    // properties for equality against "ReceivePipelineService", "Pending" and "Orchestration". The
    // port attribute declares DocumentProcessing as implemented with XmlDocumentPortType and
    // FaultProcessing as used with FaultProcessingType.
    [Microsoft.XLANGs.BaseTypes.StaticSubscriptionAttribute(0, "DocumentProcessing", "XmlDocument", 0, -1, true)]
    [Microsoft.XLANGs.BaseTypes.ActivationPredicateAttribute(0, new bool[] {
                true, false, false}, new System.Type[] {
                typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceName), typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceState), typeof(Microsoft.Practices.ESB.Itinerary.Schemas.ServiceType)}, new Microsoft.XLANGs.BaseTypes.EXLangPredicateOperator[] {
                Microsoft.XLANGs.BaseTypes.EXLangPredicateOperator.Equal, Microsoft.XLANGs.BaseTypes.EXLangPredicateOperator.Equal, Microsoft.XLANGs.BaseTypes.EXLangPredicateOperator.Equal}, new System.Object[] {
                "ReceivePipelineService", "Pending", "Orchestration"})]
    [Microsoft.XLANGs.BaseTypes.ServicePortsAttribute(new Microsoft.XLANGs.BaseTypes.EXLangSParameter[] {
                Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePort | Microsoft.XLANGs.BaseTypes.EXLangSParameter.eImplements, Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePort | Microsoft.XLANGs.BaseTypes.EXLangSParameter.eUses}, new System.Type[] {
                typeof(XmlDocumentPortType), typeof(FaultProcessingType)}, new System.String[] {
                "DocumentProcessing", "FaultProcessing"}, new System.Type[] {
                null, null})]
    [System.Serializable()]
    [Microsoft.XLANGs.BaseTypes.ServiceAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, Microsoft.XLANGs.BaseTypes.EXLangSServiceInfo.eLongRunning)]
    [Microsoft.XLANGs.BaseTypes.ServiceCallTreeAttribute(new System.Type[] {
            }, new System.Type[] {
            }, new System.Type[] {
            })]
    [Microsoft.XLANGs.BaseTypes.BPELExportableAttribute(false)]
    internal sealed partial class ReceivePipelineService : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService
    {
        // Each return value tells the engine how this call ended. Dehydrate comes back when a
        // scope lock or a commit preparation cannot be had yet. Bypass comes back when a progress
        // update is refused. BreakNow comes back after a tracking point while a debugger is
        // attached. Done comes back only after the segment has finished, or when Progress is past
        // every known step. Because progress is saved before each return, calling again with the
        // same segment resumes where the last call stopped.
        public Microsoft.XLANGs.Core.StopConditions segment3(Microsoft.XLANGs.Core.StopConditions stopOn)
        {

            // Segment 3 is the pipeline scope's segment. Its Progress value is the resume point
            // that the switch below reads.
            Microsoft.XLANGs.Core.Segment __s = _segments[3];
            // __c and pipelineScope below are the same _stateMgrs[3] object seen through two
            // types. __c provides the context operations (progress, message references, commit),
            // and pipelineScope provides the scope's fields and locks.
            Microsoft.XLANGs.Core.Context __c = ((Microsoft.XLANGs.Core.Context)(_stateMgrs[3]));
            // The outer scopes sit in slots 1 and 2. They supply the inbound and output messages
            // and the itinerary data, meaning the resolver, the resolution, the itinerary strings
            // and the next-step and second-resolver flags, which this segment reads but does not
            // own.
            ESB.Extensions.Services.ReceivePipelineService.__ReceivePipelineService_1 serviceScope = ((ESB.Extensions.Services.ReceivePipelineService.__ReceivePipelineService_1)(_stateMgrs[1]));
            ESB.Extensions.Services.ReceivePipelineService.__TxItinerary_2 itineraryScope = ((ESB.Extensions.Services.ReceivePipelineService.__TxItinerary_2)(_stateMgrs[2]));
            ESB.Extensions.Services.ReceivePipelineService.__TxExecuteReceivePipeline_3 pipelineScope = ((ESB.Extensions.Services.ReceivePipelineService.__TxExecuteReceivePipeline_3)(_stateMgrs[3]));
            // Progress n jumps to _blockN-1, and 0 falls through to the lock acquisition at the
            // top. For example, Progress 43 resumes at _block42, the head of the output-message
            // loop, and Progress 101 resumes at _block100 to finish the segment. Any value not
            // listed, such as 102, goes to _block101 and returns Done without running anything.
            switch (__s.Progress)
            {
                case (0):
                    {
                        break;
                    }
                case (1):
                    {
                        goto _block0;
                    }
                case (2):
                    {
                        goto _block1;
                    }
                case (3):
                    {
                        goto _block2;
                    }
                case (4):
                    {
                        goto _block3;
                    }
                case (5):
                    {
                        goto _block4;
                    }
                case (6):
                    {
                        goto _block5;
                    }
                case (7):
                    {
                        goto _block6;
                    }
                case (8):
                    {
                        goto _block7;
                    }
                case (9):
                    {
                        goto _block8;
                    }
                case (10):
                    {
                        goto _block9;
                    }
                case (11):
                    {
                        goto _block10;
                    }
                case (12):
                    {
                        goto _block11;
                    }
                case (13):
                    {
                        goto _block12;
                    }
                case (14):
                    {
                        goto _block13;
                    }
                case (15):
                    {
                        goto _block14;
                    }
                case (16):
                    {
                        goto _block15;
                    }
                case (17):
                    {
                        goto _block16;
                    }
                case (18):
                    {
                        goto _block17;
                    }
                case (19):
                    {
                        goto _block18;
                    }
                case (20):
                    {
                        goto _block19;
                    }
                case (21):
                    {
                        goto _block20;
                    }
                case (22):
                    {
                        goto _block21;
                    }
                case (23):
                    {
                        goto _block22;
                    }
                case (24):
                    {
                        goto _block23;
                    }
                case (25):
                    {
                        goto _block24;
                    }
                case (26):
                    {
                        goto _block25;
                    }
                case (27):
                    {
                        goto _block26;
                    }
                case (28):
                    {
                        goto _block27;
                    }
                case (29):
                    {
                        goto _block28;
                    }
                case (30):
                    {
                        goto _block29;
                    }
                case (31):
                    {
                        goto _block30;
                    }
                case (32):
                    {
                        goto _block31;
                    }
                case (33):
                    {
                        goto _block32;
                    }
                case (34):
                    {
                        goto _block33;
                    }
                case (35):
                    {
                        goto _block34;
                    }
                case (36):
                    {
                        goto _block35;
                    }
                case (37):
                    {
                        goto _block36;
                    }
                case (38):
                    {
                        goto _block37;
                    }
                case (39):
                    {
                        goto _block38;
                    }
                case (40):
                    {
                        goto _block39;
                    }
                case (41):
                    {
                        goto _block40;
                    }
                case (42):
                    {
                        goto _block41;
                    }
                case (43):
                    {
                        goto _block42;
                    }
                case (44):
                    {
                        goto _block43;
                    }
                case (45):
                    {
                        goto _block44;
                    }
                case (46):
                    {
                        goto _block45;
                    }
                case (47):
                    {
                        goto _block46;
                    }
                case (48):
                    {
                        goto _block47;
                    }
                case (49):
                    {
                        goto _block48;
                    }
                case (50):
                    {
                        goto _block49;
                    }
                case (51):
                    {
                        goto _block50;
                    }
                case (52):
                    {
                        goto _block51;
                    }
                case (53):
                    {
                        goto _block52;
                    }
                case (54):
                    {
                        goto _block53;
                    }
                case (55):
                    {
                        goto _block54;
                    }
                case (56):
                    {
                        goto _block55;
                    }
                case (57):
                    {
                        goto _block56;
                    }
                case (58):
                    {
                        goto _block57;
                    }
                case (59):
                    {
                        goto _block58;
                    }
                case (60):
                    {
                        goto _block59;
                    }
                case (61):
                    {
                        goto _block60;
                    }
                case (62):
                    {
                        goto _block61;
                    }
                case (63):
                    {
                        goto _block62;
                    }
                case (64):
                    {
                        goto _block63;
                    }
                case (65):
                    {
                        goto _block64;
                    }
                case (66):
                    {
                        goto _block65;
                    }
                case (67):
                    {
                        goto _block66;
                    }
                case (68):
                    {
                        goto _block67;
                    }
                case (69):
                    {
                        goto _block68;
                    }
                case (70):
                    {
                        goto _block69;
                    }
                case (71):
                    {
                        goto _block70;
                    }
                case (72):
                    {
                        goto _block71;
                    }
                case (73):
                    {
                        goto _block72;
                    }
                case (74):
                    {
                        goto _block73;
                    }
                case (75):
                    {
                        goto _block74;
                    }
                case (76):
                    {
                        goto _block75;
                    }
                case (77):
                    {
                        goto _block76;
                    }
                case (78):
                    {
                        goto _block77;
                    }
                case (79):
                    {
                        goto _block78;
                    }
                case (80):
                    {
                        goto _block79;
                    }
                case (81):
                    {
                        goto _block80;
                    }
                case (82):
                    {
                        goto _block81;
                    }
                case (83):
                    {
                        goto _block82;
                    }
                case (84):
                    {
                        goto _block83;
                    }
                case (85):
                    {
                        goto _block84;
                    }
                case (86):
                    {
                        goto _block85;
                    }
                case (87):
                    {
                        goto _block86;
                    }
                case (88):
                    {
                        goto _block87;
                    }
                case (89):
                    {
                        goto _block88;
                    }
                case (90):
                    {
                        goto _block89;
                    }
                case (91):
                    {
                        goto _block90;
                    }
                case (92):
                    {
                        goto _block91;
                    }
                case (93):
                    {
                        goto _block92;
                    }
                case (94):
                    {
                        goto _block93;
                    }
                case (95):
                    {
                        goto _block94;
                    }
                case (96):
                    {
                        goto _block95;
                    }
                case (97):
                    {
                        goto _block96;
                    }
                case (98):
                    {
                        goto _block97;
                    }
                case (99):
                    {
                        goto _block98;
                    }
                case (100):
                    {
                        goto _block99;
                    }
                case (101):
                    {
                        goto _block100;
                    }
                default:
                    {
                        goto _block101;
                    }
            }
            // The scope takes eight variable locks in index order 0 to 7 before touching any
            // field. Slots 3 and 5 are write locks and the rest are read locks. If a lock is not
            // available the call returns Dehydrate with progress unchanged, so the next call
            // retries this same lock.
            if ((pipelineScope.LockRead(0, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            // Progress 1 maps to _block0. Once lock 0 is held, a resumed call skips straight to
            // lock 1 instead of taking lock 0 again. Each later lock follows the same pattern with
            // the next number.
            if ((PostProgressInc(__s, __c, 1) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block0:
            ;
            if ((pipelineScope.LockRead(1, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 2) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block1:
            ;
            if ((pipelineScope.LockRead(2, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 3) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block2:
            ;
            if ((pipelineScope.LockWrite(3, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 4) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block3:
            ;
            if ((pipelineScope.LockRead(4, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 5) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block4:
            ;
            if ((pipelineScope.LockWrite(5, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 6) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block5:
            ;
            if ((pipelineScope.LockRead(6, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 7) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block6:
            ;
            if ((pipelineScope.LockRead(7, _segments[3]) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 8) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block7:
            ;
            // The prologue resets the pipeline-scope fields. Whatever a previous pass left in them
            // cannot leak into this run, and the null checks below see a known starting state.
            pipelineScope.__outputMessages = null;
            pipelineScope.__go = null;
            pipelineScope.__newItineraryString2 = null;
            pipelineScope.__mergeBatchSequenceRequest = null;
            // The resolution dictionary comes from the itinerary scope through __c.SaveObject.
            // Later lookups for Go and sp_MergeBatchSequence read this field, until the second
            // resolver replaces it inside the loop.
            pipelineScope.__resolutionDictionary = ((ESB.Extensions.Resolution.ResolutionDictionary)(__c.SaveObject(itineraryScope.__resolutionDictionary, 0)));
            // The pipeline scope starts with the service-level output message. It takes its own
            // reference here so that the UnrefMessage on the first loop iteration releases a
            // reference this scope actually holds.
            pipelineScope.__OutputMessage = serviceScope.__OutputMessage;
            if ((pipelineScope.__OutputMessage != null))
            {
                __c.RefMessage(pipelineScope.__OutputMessage);
            }
            // This marks the prologue as done before progress 9 is recorded. A resume at _block8
            // or later therefore treats the field setup above as complete and does not repeat it.
            __c.PrologueCompleted = true;
            if ((PostProgressInc(__s, __c, 9) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block8:
            ;
            // The default instance keeps __go non-null before any lookup. It is replaced only when
            // the resolution dictionary actually holds a Go entry.
            pipelineScope.__go = new ESB.Extensions.Resolutions.Go();
            if ((PostProgressInc(__s, __c, 10) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block9:
            ;
            // Starting with an empty string makes the IsNullOrEmpty test in the loop fail. That
            // branch can run only after the second resolver has stored a non-empty itinerary here.
            pipelineScope.__newItineraryString2 = "";
            if ((PostProgressInc(__s, __c, 11) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block10:
            ;
            // The default request is overwritten only when the dictionary holds a
            // sp_MergeBatchSequence entry. Otherwise RegisterBatch is never called with it.
            pipelineScope.__mergeBatchSequenceRequest = new ESB.Extensions.Resolutions.sp_MergeBatchSequence();
            if ((PostProgressInc(__s, __c, 12) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block11:
            ;
            // Tracking points record progress before firing. If a debugger is attached and
            // BreakNow is returned, progress 13 resumes at _block12, so the event is not fired a
            // second time. Every PreProgressInc, FireEvent and IsDebugged group below works the
            // same way.
            if ((PreProgressInc(__s, __c, 13) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[21], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block12:
            ;
            // When there is no first-resolver itinerary string, or no next step, the advance is
            // skipped and control moves to _block17 with progress 18. For example, a null
            // __newItineraryString1 skips the advance even when __hasNextStep is true.
            if ((System.String.IsNullOrEmpty(itineraryScope.__newItineraryString1) || (itineraryScope.__hasNextStep == false)))
            {
                if ((PostProgressInc(__s, __c, 18) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block17;
            }
            if ((PostProgressInc(__s, __c, 14) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block13:
            ;
            if ((PreProgressInc(__s, __c, 15) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[22], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block14:
            ;
            // Scope state must reach a pending-commit point before a child service is started. If
            // that is not possible yet, the call dehydrates, and on resume it retries from
            // _block14.
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 16) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block15:
            ;
            if ((PreProgressInc(__s, __c, 17) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // Progress 17 is stored before the call, so the resume point already lies after it.
            // When this call and any later resume reach _block16, only the end-of-call tracking
            // event runs and AdvanceItinerary is not started again. AdvanceItinerary gets the
            // original inbound message, not a pipeline output.
            ExecService(pipelineScope, typeof(AdvanceItinerary), new System.Object[] {
                        serviceScope.__InboundMessage});
            _block16:
            ;
            // The end-of-call tracking event names the inbound message as the message passed to
            // AdvanceItinerary. Progress 18 is then recorded so a resume continues at _block17.
            Microsoft.XLANGs.RuntimeTypes.EventData __eventLocal0 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call);
            __eventLocal0.Messages.Add(serviceScope.__InboundMessage);
            Tracker.FireEvent(__eventLocations[23], __eventLocal0, _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 18) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block17:
            ;
            if ((PreProgressInc(__s, __c, 19) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[24], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block18:
            ;
            if ((PreProgressInc(__s, __c, 20) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[25], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block19:
            ;
            // The Go step runs only if the initial resolution produced a Go entry. Otherwise
            // control jumps to _block27 with progress 28, skipping the lookup, the publish and its
            // tracking events.
            if ((pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.Go") == null))
            {
                if ((PostProgressInc(__s, __c, 28) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block27;
            }
            if ((PostProgressInc(__s, __c, 21) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block20:
            ;
            if ((PreProgressInc(__s, __c, 22) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[26], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block21:
            ;
            // The dictionary entry is cast directly. A value under this key that is not a Go would
            // throw InvalidCastException here rather than being skipped.
            pipelineScope.__go = ((ESB.Extensions.Resolutions.Go)(pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.Go")));
            if ((PostProgressInc(__s, __c, 23) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block22:
            ;
            if ((PreProgressInc(__s, __c, 24) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[27], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block23:
            ;
            if ((PreProgressInc(__s, __c, 25) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[28], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block24:
            ;
            // This is a second commit preparation, placed before a different child service, and it
            // has the same dehydrate-and-retry behaviour as the one before AdvanceItinerary.
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 26) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block25:
            ;
            if ((PreProgressInc(__s, __c, 27) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // PublishGoMsg receives the Go object found in the resolution. Progress 27 was stored
            // beforehand, so a resume lands on _block26 and only fires the completion event.
            ExecService(pipelineScope, typeof(PublishGoMsg), new System.Object[] {
                        pipelineScope.__go});
            _block26:
            ;
            Tracker.FireEvent(__eventLocations[29], __eventData[8], _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 28) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block27:
            ;
            if ((PreProgressInc(__s, __c, 29) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[30], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block28:
            ;
            if ((PreProgressInc(__s, __c, 30) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[31], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block29:
            ;
            // The batch step mirrors the Go step. Without a sp_MergeBatchSequence entry, control
            // jumps to _block37 with progress 38, and RegisterBatch is not called before the
            // pipeline runs.
            if ((pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.sp_MergeBatchSequence") == null))
            {
                if ((PostProgressInc(__s, __c, 38) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block37;
            }
            if ((PostProgressInc(__s, __c, 31) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block30:
            ;
            if ((PreProgressInc(__s, __c, 32) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[32], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block31:
            ;
            // As with Go, a value of another type under this key would fail the cast and throw.
            pipelineScope.__mergeBatchSequenceRequest = ((ESB.Extensions.Resolutions.sp_MergeBatchSequence)(pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.sp_MergeBatchSequence")));
            if ((PostProgressInc(__s, __c, 33) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block32:
            ;
            if ((PreProgressInc(__s, __c, 34) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[33], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block33:
            ;
            if ((PreProgressInc(__s, __c, 35) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[34], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block34:
            ;
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 36) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block35:
            ;
            if ((PreProgressInc(__s, __c, 37) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // RegisterBatch runs once here with the request taken from the initial resolution, and
            // before the pipeline executes. Inside the loop it runs again only for a re-resolved
            // dictionary.
            ExecService(pipelineScope, typeof(RegisterBatch), new System.Object[] {
                        pipelineScope.__mergeBatchSequenceRequest});
            _block36:
            ;
            Tracker.FireEvent(__eventLocations[35], __eventData[8], _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 38) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block37:
            ;
            if ((PreProgressInc(__s, __c, 39) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[36], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block38:
            ;
            if ((PreProgressInc(__s, __c, 40) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[37], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block39:
            ;
            // The pipeline type comes from the itinerary scope's resolution, and the input is the
            // inbound message wrapped for user code. The returned collection is stored in a scope
            // field rather than a local, so the loop reads it through pipelineScope at each
            // iteration, including one entered through a resume.
            pipelineScope.__outputMessages = Microsoft.XLANGs.Pipeline.XLANGPipelineManager.ExecuteReceivePipeline(itineraryScope.__resolution.ReceivePipelineType, CreateMessageWrapperForUserCode(serviceScope.__InboundMessage));
            if ((PostProgressInc(__s, __c, 41) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block40:
            ;
            if ((PreProgressInc(__s, __c, 42) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[38], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block41:
            ;
            if ((PreProgressInc(__s, __c, 43) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[39], __eventData[9], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block42:
            ;
            // This is the loop head. Each pass advances the pipeline's output collection by one
            // message. When MoveNext returns false, control leaves for _block97 with progress 98.
            // For example, a pipeline that yields two messages runs the body twice, and the third
            // MoveNext ends the loop. If it yields none, the body never runs.
            if ((pipelineScope.__outputMessages.MoveNext() == false))
            {
                if ((PostProgressInc(__s, __c, 98) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block97;
            }
            if ((PostProgressInc(__s, __c, 44) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block43:
            ;
            if ((PreProgressInc(__s, __c, 45) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[39], __eventData[10], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block44:
            ;
            if ((PreProgressInc(__s, __c, 46) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[40], __eventData[11], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block45:
            ;
            // A fresh XmlDocument message is made for each output. LoadFrom(null) prepares its
            // part before GetCurrent fills it with the enumerator's current message through the
            // user-code wrapper.
            __messagetype_System_Xml_XmlDocument __localmessagevar0 = new __messagetype_System_Xml_XmlDocument("OutputMessage", pipelineScope);
            __localmessagevar0.part.LoadFrom(null);
            pipelineScope.__outputMessages.GetCurrent(CreateMessageWrapperForUserCode(__localmessagevar0));
            // The old output message is released before the field is overwritten, and the new one
            // is referenced right after. This keeps exactly one scope reference on whichever
            // message __OutputMessage holds. On the first pass the released message is the one
            // referenced in the prologue.
            if ((pipelineScope.__OutputMessage != null))
            {
                __c.UnrefMessage(pipelineScope.__OutputMessage);
            }
            pipelineScope.__OutputMessage = __localmessagevar0;
            __c.RefMessage(pipelineScope.__OutputMessage);
            // Construction is marked complete only after the message has been filled and
            // referenced. After that point, later steps in the iteration use it as a finished
            // message.
            pipelineScope.__OutputMessage.ConstructionCompleteEvent(true);
            if ((PostProgressInc(__s, __c, 47) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block46:
            ;
            if ((PreProgressInc(__s, __c, 48) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // The end-of-construct tracking event records the newly built output message for this
            // iteration.
            Microsoft.XLANGs.RuntimeTypes.EventData __eventLocal1 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Construct);
            __eventLocal1.Messages.Add(pipelineScope.__OutputMessage);
            Tracker.FireEvent(__eventLocations[41], __eventLocal1, _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block47:
            ;
            if ((PreProgressInc(__s, __c, 49) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[42], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block48:
            ;
            // Re-resolution happens only when the itinerary scope says the itinerary comes from
            // the second resolver. Otherwise control jumps to _block54 with progress 55, and the
            // resolution dictionary and __newItineraryString2 are left as they were.
            if ((itineraryScope.__fromSecondResolver == false))
            {
                if ((PostProgressInc(__s, __c, 55) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block54;
            }
            if ((PostProgressInc(__s, __c, 50) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block49:
            ;
            if ((PreProgressInc(__s, __c, 51) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[43], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block50:
            ;
            // This line is compiled in only because TRACE is defined at the top of the file.
            System.Diagnostics.Trace.WriteLine("Resolving new itinerary from 2nd resolver.");
            if ((PostProgressInc(__s, __c, 52) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block51:
            ;
            if ((PreProgressInc(__s, __c, 53) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[44], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block52:
            ;
            // The output message, not the inbound one, is resolved with the itinerary's resolver.
            // The result replaces the scope's resolution dictionary, so the Go and batch checks
            // later in this iteration read the new entries.
            pipelineScope.__resolutionDictionary = ESB.Extensions.Resolution.ResolutionManager.Resolve(CreateMessageWrapperForUserCode(pipelineScope.__OutputMessage), itineraryScope.__resolver);
            if ((PostProgressInc(__s, __c, 54) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block53:
            ;
            // The itinerary XML taken from the new resolution can be null or empty. In that case
            // the branch below falls back to the first-resolver string or to advancing the current
            // itinerary.
            pipelineScope.__newItineraryString2 = pipelineScope.__resolutionDictionary.GetString("Microsoft.Practices.ESB.Itinerary.AsXml");
            if ((PostProgressInc(__s, __c, 55) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block54:
            ;
            if ((PreProgressInc(__s, __c, 56) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[45], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block55:
            ;
            if ((PreProgressInc(__s, __c, 57) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[46], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block56:
            ;
            // This chooses how the output message gets its itinerary. The second-resolver string
            // is used only when that mode is on and the string is non-empty. Example: with
            // __fromSecondResolver true and __newItineraryString2 empty, control goes to _block62,
            // where __newItineraryString1 decides the case.
            if (((itineraryScope.__fromSecondResolver == false) || System.String.IsNullOrEmpty(pipelineScope.__newItineraryString2)))
            {
                if ((PostProgressInc(__s, __c, 63) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block62;
            }
            if ((PostProgressInc(__s, __c, 58) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block57:
            ;
            if ((PreProgressInc(__s, __c, 59) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[47], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block58:
            ;
            // The commit preparation comes before InitializeItinerary, and on failure the call
            // dehydrates and resumes at _block58.
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 60) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block59:
            ;
            if ((PreProgressInc(__s, __c, 61) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // InitializeItinerary attaches the second-resolver itinerary to the output message.
            // Progress 62 was stored first, so a resume runs only the end-of-call event that
            // follows.
            ExecService(pipelineScope, typeof(InitializeItinerary), new System.Object[] {
                        pipelineScope.__OutputMessage,
                        pipelineScope.__newItineraryString2});
            _block60:
            ;
            if ((PreProgressInc(__s, __c, 62) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Microsoft.XLANGs.RuntimeTypes.EventData __eventLocal2 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call);
            __eventLocal2.Messages.Add(pipelineScope.__OutputMessage);
            Tracker.FireEvent(__eventLocations[48], __eventLocal2, _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block61:
            ;
            // Progress 75 and the jump to _block74 skip the closing tracking event of the
            // first-resolver branch. That event belongs only to the path that went through
            // _block62.
            if ((PostProgressInc(__s, __c, 75) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            goto _block74;
            _block62:
            ;
            if ((PreProgressInc(__s, __c, 64) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[19], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block63:
            ;
            // In the fallback branch, a non-empty first-resolver string initializes the output
            // message with that itinerary. An empty one sends control to _block69 with progress
            // 70, which advances the output message's current itinerary instead.
            if ((System.String.IsNullOrEmpty(itineraryScope.__newItineraryString1) == true))
            {
                if ((PostProgressInc(__s, __c, 70) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block69;
            }
            if ((PostProgressInc(__s, __c, 65) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block64:
            ;
            if ((PreProgressInc(__s, __c, 66) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[49], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block65:
            ;
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 67) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block66:
            ;
            if ((PreProgressInc(__s, __c, 68) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // The output message gets the first-resolver itinerary here. With __fromSecondResolver
            // false and __newItineraryString1 non-empty, every output message is initialized with
            // that same string.
            ExecService(pipelineScope, typeof(InitializeItinerary), new System.Object[] {
                        pipelineScope.__OutputMessage,
                        itineraryScope.__newItineraryString1});
            _block67:
            ;
            if ((PreProgressInc(__s, __c, 69) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Microsoft.XLANGs.RuntimeTypes.EventData __eventLocal3 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call);
            __eventLocal3.Messages.Add(pipelineScope.__OutputMessage);
            Tracker.FireEvent(__eventLocations[50], __eventLocal3, _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block68:
            ;
            if ((PostProgressInc(__s, __c, 74) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // After the initialize path, progress 74 and the jump to _block73 skip the advance
            // path, and the two branches meet again there.
            goto _block73;
            _block69:
            ;
            if ((PreProgressInc(__s, __c, 71) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[51], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block70:
            ;
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 72) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block71:
            ;
            if ((PreProgressInc(__s, __c, 73) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // This is the case where both itinerary strings are missing or unused. Each output
            // message is passed to AdvanceItinerary. Progress 73 was stored before the call, so a
            // resume runs only the end-of-call event below.
            ExecService(pipelineScope, typeof(AdvanceItinerary), new System.Object[] {
                        pipelineScope.__OutputMessage});
            _block72:
            ;
            Microsoft.XLANGs.RuntimeTypes.EventData __eventLocal4 = new Microsoft.XLANGs.RuntimeTypes.EventData(Microsoft.XLANGs.RuntimeTypes.Operation.End | Microsoft.XLANGs.RuntimeTypes.Operation.Call);
            __eventLocal4.Messages.Add(pipelineScope.__OutputMessage);
            Tracker.FireEvent(__eventLocations[52], __eventLocal4, _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 74) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block73:
            ;
            if ((PreProgressInc(__s, __c, 75) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[20], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block74:
            ;
            if ((PreProgressInc(__s, __c, 76) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[53], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block75:
            ;
            if ((PreProgressInc(__s, __c, 77) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[54], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block76:
            ;
            // Go is published again only for a dictionary re-resolved in this iteration. Without
            // the __fromSecondResolver test, a dictionary that was never replaced would publish
            // the Go already sent before the pipeline once more for every output message.
            if (((itineraryScope.__fromSecondResolver == false) || (pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.Go") == null)))
            {
                if ((PostProgressInc(__s, __c, 85) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block84;
            }
            if ((PostProgressInc(__s, __c, 78) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block77:
            ;
            if ((PreProgressInc(__s, __c, 79) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[55], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block78:
            ;
            // The cast here reads from the re-resolved dictionary, so the Go published can differ
            // from one output message to the next.
            pipelineScope.__go = ((ESB.Extensions.Resolutions.Go)(pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.Go")));
            if ((PostProgressInc(__s, __c, 80) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block79:
            ;
            if ((PreProgressInc(__s, __c, 81) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[56], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block80:
            ;
            if ((PreProgressInc(__s, __c, 82) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[57], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block81:
            ;
            // This commit preparation comes before the second PublishGoMsg, and on failure the
            // call dehydrates and resumes at _block81.
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 83) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block82:
            ;
            if ((PreProgressInc(__s, __c, 84) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // Progress 84 is stored before the call, so a resume at _block83 fires only the
            // completion event and then continues with the batch check.
            ExecService(pipelineScope, typeof(PublishGoMsg), new System.Object[] {
                        pipelineScope.__go});
            _block83:
            ;
            Tracker.FireEvent(__eventLocations[58], __eventData[8], _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 85) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block84:
            ;
            if ((PreProgressInc(__s, __c, 86) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[59], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block85:
            ;
            if ((PreProgressInc(__s, __c, 87) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[60], __eventData[5], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block86:
            ;
            // The batch check follows the Go rule. RegisterBatch runs per message only when this
            // iteration re-resolved and the new dictionary holds a sp_MergeBatchSequence entry,
            // and otherwise control skips to _block94.
            if (((itineraryScope.__fromSecondResolver == false) || (pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.sp_MergeBatchSequence") == null)))
            {
                if ((PostProgressInc(__s, __c, 95) == false))
                {
                    return Microsoft.XLANGs.Core.StopConditions.Bypass;
                }
                goto _block94;
            }
            if ((PostProgressInc(__s, __c, 88) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block87:
            ;
            if ((PreProgressInc(__s, __c, 89) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[61], __eventData[3], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block88:
            ;
            // A non-matching value under this key throws here, in the middle of the loop, after
            // the itinerary for this message has already been set.
            pipelineScope.__mergeBatchSequenceRequest = ((ESB.Extensions.Resolutions.sp_MergeBatchSequence)(pipelineScope.__resolutionDictionary.GetValue("ESB.Extensions.Resolutions.sp_MergeBatchSequence")));
            if ((PostProgressInc(__s, __c, 90) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block89:
            ;
            if ((PreProgressInc(__s, __c, 91) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[62], __eventData[4], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block90:
            ;
            if ((PreProgressInc(__s, __c, 92) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[63], __eventData[7], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block91:
            ;
            // This commit preparation comes before the in-loop RegisterBatch, and on failure the
            // call dehydrates and resumes at _block91.
            if ((pipelineScope.PrepareToPendingCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 93) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block92:
            ;
            if ((PreProgressInc(__s, __c, 94) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // Progress 94 is stored before the call, so a resume at _block93 only fires the
            // completion event and moves on to the end of the iteration.
            ExecService(pipelineScope, typeof(RegisterBatch), new System.Object[] {
                        pipelineScope.__mergeBatchSequenceRequest});
            _block93:
            ;
            Tracker.FireEvent(__eventLocations[64], __eventData[8], _stateMgrs[3].TrackDataStream);
            if ((PostProgressInc(__s, __c, 95) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block94:
            ;
            if ((PreProgressInc(__s, __c, 96) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            Tracker.FireEvent(__eventLocations[65], __eventData[6], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block95:
            ;
            if ((PreProgressInc(__s, __c, 97) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // This tracking point closes the iteration before control returns to the loop head.
            Tracker.FireEvent(__eventLocations[66], __eventData[12], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block96:
            ;
            // Progress 43 maps back to _block42, so the next MoveNext call, whether made right
            // away or on a resumed call, fetches the following output message and does not repeat
            // the current one.
            if ((PostProgressInc(__s, __c, 43) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            goto _block42;
            _block97:
            ;
            if ((PreProgressInc(__s, __c, 99) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // Once the loop ends, the scope's working fields are cleared before commit.
            // __OutputMessage is not cleared, and keeps the last message built in the loop, or the
            // prologue's message if the pipeline produced none.
            if ((pipelineScope != null))
            {
                pipelineScope.__mergeBatchSequenceRequest = null;
            }
            if ((pipelineScope != null))
            {
                pipelineScope.__newItineraryString2 = null;
            }
            if ((pipelineScope != null))
            {
                pipelineScope.__go = null;
            }
            if ((pipelineScope != null))
            {
                pipelineScope.__outputMessages = null;
            }
            Tracker.FireEvent(__eventLocations[66], __eventData[13], _stateMgrs[3].TrackDataStream);
            if ((IsDebugged == true))
            {
                return Microsoft.XLANGs.Core.StopConditions.BreakNow;
            }
            _block98:
            ;
            // Cleanup and commit preparation must succeed before the scope commits. If they
            // cannot, the call dehydrates with progress still at 99 and retries from _block98.
            if ((pipelineScope.CleanupAndPrepareToCommit(__s) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Dehydrate;
            }
            if ((PostProgressInc(__s, __c, 100) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            _block99:
            ;
            if ((PreProgressInc(__s, __c, 101) == false))
            {
                return Microsoft.XLANGs.Core.StopConditions.Bypass;
            }
            // Progress 101 is stored before OnCommit, so a resume goes to _block100 and does not
            // commit a second time.
            __c.OnCommit();
            _block100:
            ;
            // Finishing the segment and notifying segment 2 returns control to the enclosing
            // itinerary-scope segment, which continues once this segment has reported completion.
            __s.SegmentDone();
            _segments[2].PredecessorDone(this);
            _block101:
            ;
            // This is also the target of the switch's default case, so a call made after the
            // segment has finished returns Done at once.
            return Microsoft.XLANGs.Core.StopConditions.Done;
        }
    }
}
