/*
 * Moves a message one step along its itinerary, written as a BizTalk orchestration service split
 * into two resumable segments. segment0 stores the exec argument in the root context, starts the
 * long-running scope and blocks. segment1 checks the itinerary, builds the new message, advances
 * it and sends it on the PublishingDirect port. It then calls PredecessorDone, so segment0 resumes
 * to close the port and end the instance. Each segment switches on its own Progress counter, so a
 * segment entered again continues at the step it had reached.
 */
namespace ESB.Extensions.Services
{
    using System;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;
    using Microsoft.BizTalk.XLANGs.BTXEngine;

    /// <summary>
    /// Exec'd by the pipeline services with a message: when the message's itinerary has a next
    /// service, a copy of the message (body and context) is advanced to it and published.
    /// </summary>
    [Microsoft.XLANGs.BaseTypes.ServicePortsAttribute(new Microsoft.XLANGs.BaseTypes.EXLangSParameter[] {
                Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePort | Microsoft.XLANGs.BaseTypes.EXLangSParameter.eUses}, new System.Type[] {
                typeof(XmlDocumentPortType)}, new System.String[] {
                "PublishingDirect"}, new System.Type[] {
                null})]
    [System.Serializable()]
    [Microsoft.XLANGs.BaseTypes.ServiceAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, Microsoft.XLANGs.BaseTypes.EXLangSServiceInfo.eLongRunning)]
    internal sealed class AdvanceItinerary : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService
    {
        // Port table shared by all instances and built once here. Its one entry finds the
        // PublishingDirect field by reflection, so the string must keep matching the field's name,
        // or GetField returns null.
        private static Microsoft.XLANGs.Core.PortInfo[] _portInfo;
        private static System.Guid _serviceId;
        // Assigned at the start of segment0 rather than in the constructor; segment0 step 1 closes
        // it after the scope is done.
        private XmlDocumentPortType PublishingDirect;

        static AdvanceItinerary()
        {
            _portInfo = new PortInfo[] {
                new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {XmlDocumentPortType.XmlDocument}, typeof(AdvanceItinerary).GetField("PublishingDirect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), Microsoft.XLANGs.BaseTypes.Polarity.uses, false, HashHelper.HashPort(typeof(AdvanceItinerary), "PublishingDirect"), null)};
            _serviceId = HashHelper.HashServiceType(typeof(AdvanceItinerary));
        }

        public AdvanceItinerary(Guid instanceId, Microsoft.BizTalk.XLANGs.BTXEngine.BTXSession session, Microsoft.BizTalk.XLANGs.BTXEngine.BTXEvents tracker) :
                base(instanceId, session, "AdvanceItinerary", tracker)
        {
            // The numbers given to each segment equal its position in this array and the Index of
            // the context class that runs it: 0 for the root, 1 for the scope.
            this._segments = new Microsoft.XLANGs.Core.Segment[] {
                new Segment(new Segment.SegmentCode(this.segment0), 0, 0, 0),
                new Segment(new Segment.SegmentCode(this.segment1), 1, 1, 1)};
            _rootContext = new __AdvanceItinerary_root_0(this);
            // Slot 1 stays null until segment0 step 0 creates the scope, which segment1 then reads
            // from here.
            _stateMgrs = new Microsoft.XLANGs.Core.IStateManager[] {_rootContext, null};
            this.FinalConstruct();
        }

        public override System.Guid ServiceId
        {
            get { return _serviceId; }
        }

        public override Microsoft.XLANGs.Core.PortInfo[] PortInformation
        {
            get { return _portInfo; }
        }

        // This service declares no correlation types.
        public override Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes
        {
            get { return null; }
        }

        /// <summary>Root: takes the exec's argument, runs the scope, then ends the instance.</summary>
        public Microsoft.XLANGs.Core.StopConditions segment0(Microsoft.XLANGs.Core.StopConditions stopOn)
        {
            Segment __segment = this._segments[0];
            __AdvanceItinerary_root_0 __root = ((__AdvanceItinerary_root_0)(this._stateMgrs[0]));
            __AdvanceItinerary_1 __scope = ((__AdvanceItinerary_1)(this._stateMgrs[1]));
            switch (__segment.Progress)
            {
                case 0:
                    this.PublishingDirect = new XmlDocumentPortType(0, this);
                    // Arguments[0] is the message passed by the exec. It is kept in the root
                    // context so segment1 can read it after the root has blocked.
                    __root.__msg = ((__messagetype_System_Xml_XmlDocument)(this.Arguments[0]));
                    __root.PrologueCompleted = true;
                    __scope = new __AdvanceItinerary_1(this);
                    this._stateMgrs[1] = __scope;
                    // Starting the scope's context hands work to segment1. The root then returns
                    // Blocked, or Paused when PostProgressInc returns false, and waits until
                    // segment1 calls PredecessorDone.
                    __root.StartContext(__segment, __scope);
                    if (!(this.PostProgressInc(__segment, __root, 1)))
                    {
                        return StopConditions.Paused;
                    }
                    return StopConditions.Blocked;
                // Reached after segment1 finishes. The port is closed, the scope is finished and
                // the instance is marked done, in that order, before the root commits.
                case 1:
                    this.PublishingDirect.Close(__root, __segment);
                    __scope.Finally();
                    base.ServiceDone(__segment, __root);
                    __root.OnCommit();
                    return StopConditions.Completed;
                default:
                    return StopConditions.Completed;
            }
        }

        /// <summary>Body of the scope: copy, advance, publish.</summary>
        public Microsoft.XLANGs.Core.StopConditions segment1(Microsoft.XLANGs.Core.StopConditions stopOn)
        {
            Segment __segment = this._segments[1];
            __AdvanceItinerary_root_0 __root = ((__AdvanceItinerary_root_0)(this._stateMgrs[0]));
            __AdvanceItinerary_1 __scope = ((__AdvanceItinerary_1)(this._stateMgrs[1]));
            // After each break the loop goes back to the switch, so steps 0, 1 and 2 can run in
            // one call until a step returns.
            for (;;)
            {
                switch (__segment.Progress)
                {
                    case 0:
                        // Reads the itinerary of the root's message. Without a next service,
                        // progress jumps straight to step 2, skipping the new message and the
                        // send.
                        if (!(Microsoft.Practices.ESB.Itinerary.ItineraryOMFactory.Create(base.CreateMessageWrapperForUserCode(__root.__msg)).HasNextService()))
                        {
                            this.PostProgressInc(__segment, __scope, 2);
                            break;
                        }
                        // The new message is created in the scope and filled from the root's
                        // message through a user-code wrapper; the advance below is applied to
                        // this new message, not to __root.__msg.
                        __messagetype_System_Xml_XmlDocument __local__msg__ = new __messagetype_System_Xml_XmlDocument("Message", __scope);
                        __local__msg__ = ((__messagetype_System_Xml_XmlDocument)(base.UnwrapMessageFromUserCode(base.CreateMessageWrapperForUserCode(__root.__msg), __scope, __local__msg__)));
                        Microsoft.Practices.ESB.Itinerary.ItineraryHelper.AdvanceItinerary(base.CreateMessageWrapperForUserCode(__local__msg__));
                        __scope.__Message = __local__msg__;
                        // This RefMessage is paired with the UnrefMessage in step 2.
                        __scope.RefMessage(__scope.__Message);
                        __scope.__Message.ConstructionCompleteEvent(true);
                        this.PostProgressInc(__segment, __scope, 1);
                        break;
                    case 1:
                        // Progress moves to 2 before the send, so when the loop comes round it
                        // runs the cleanup step instead of sending again.
                        this.PreProgressInc(__segment, __scope, 2);
                        this.PublishingDirect.SendMessage(0, __scope.__Message, null, null, __scope, __segment, ActivityFlags.None);
                        break;
                    case 2:
                        // __Message is still null here when step 0 found no next service, because
                        // that path never assigns it; the check keeps UnrefMessage from being
                        // given null.
                        if (__scope.__Message != null)
                        {
                            __scope.UnrefMessage(__scope.__Message);
                            __scope.__Message = null;
                        }
                        __scope.OnCommit();
                        __segment.SegmentDone();
                        // Lets segment0, blocked since it started this scope, resume at its step
                        // 1.
                        this._segments[0].PredecessorDone(this);
                        return StopConditions.Completed;
                    default:
                        return StopConditions.Completed;
                }
            }
        }

        [System.SerializableAttribute()]
        public class __AdvanceItinerary_root_0 : Microsoft.XLANGs.Core.ServiceContext
        {
            /// <summary>
            /// Set once from the exec argument in segment0 and only read after that.
            /// </summary>
            internal __messagetype_System_Xml_XmlDocument __msg;

            public __AdvanceItinerary_root_0(Microsoft.XLANGs.Core.Service svc) :
                    base(svc, "AdvanceItinerary")
            {
            }

            public override int Index
            {
                get { return 0; }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment
            {
                get { return _service._segments[0]; }
            }

            public override bool OnError()
            {
                this.Finally();
                return false;
            }
        }

        // The long-running scope that holds the outgoing message. Its Finally is reached from
        // segment0 step 1 and from OnError.
        [System.SerializableAttribute()]
        public class __AdvanceItinerary_1 : Microsoft.XLANGs.Core.LongRunningTransaction
        {
            [Microsoft.XLANGs.Core.UserVariableAttribute("Message")]
            internal __messagetype_System_Xml_XmlDocument __Message;

            public __AdvanceItinerary_1(Microsoft.XLANGs.Core.Service svc) :
                    base(svc, "AdvanceItinerary")
            {
            }

            public override int Index
            {
                get { return 1; }
            }

            public override Microsoft.XLANGs.Core.Segment InitialSegment
            {
                get { return _service._segments[1]; }
            }

            public override bool OnError()
            {
                this.Finally();
                return false;
            }
        }
    }
}
