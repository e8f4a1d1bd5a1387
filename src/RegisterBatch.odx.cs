/*
 * Runs as a long-running service that takes one sp_MergeBatchSequence argument, serializes it into
 * a MergeBatchSequenceRequestMT message, sends that through its single uses port, waits for the
 * MergeBatchSequenceResponseMT reply, and logs the count it returns through Trace. segment0 is the
 * root: it creates the port, stores the argument in the root context, starts the scope context and
 * blocks. segment1 does the scope's send, receive and decode, then calls PredecessorDone so that
 * segment0 resumes at its case 1 to close the port and commit. The two segments share state
 * through the _stateMgrs slots and the port field. Each records its step in its Segment's
 * Progress, so a pause resumes at the right case.
 */
namespace ESB.Extensions.Services
{
    using System;
    using Microsoft.XLANGs.BaseTypes;
    using Microsoft.XLANGs.Core;
    using Microsoft.BizTalk.XLANGs.BTXEngine;

    /// <summary>
    /// Exec'd by ReceivePipelineService with an sp_MergeBatchSequence resolution: sends it to the batch
    /// database as MergeBatchSequenceRequestMT and receives its MergeBatchSequenceResponseMT.
    /// </summary>
    [Microsoft.XLANGs.BaseTypes.ServicePortsAttribute(new Microsoft.XLANGs.BaseTypes.EXLangSParameter[] {
                Microsoft.XLANGs.BaseTypes.EXLangSParameter.ePort | Microsoft.XLANGs.BaseTypes.EXLangSParameter.eUses}, new System.Type[] {
                typeof(MergeBatchSequencePortType)}, new System.String[] {
                "MergeBatchSequencePort"}, new System.Type[] {
                null})]
    [System.Serializable()]
    [Microsoft.XLANGs.BaseTypes.ServiceAttribute(Microsoft.XLANGs.BaseTypes.EXLangSAccess.eInternal, Microsoft.XLANGs.BaseTypes.EXLangSServiceInfo.eLongRunning)]
    internal sealed class RegisterBatch : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService
    {
        private static Microsoft.XLANGs.Core.PortInfo[] _portInfo;
        private static System.Guid _serviceId;
        private MergeBatchSequencePortType MergeBatchSequencePort;

        static RegisterBatch()
        {
            // The port field is found with GetField by its name string, using Instance and
            // NonPublic. Renaming MergeBatchSequencePort without changing this string makes
            // GetField return null.
            _portInfo = new PortInfo[] {
                new PortInfo(new Microsoft.XLANGs.Core.OperationInfo[] {MergeBatchSequencePortType.MergeBatchSequence}, typeof(RegisterBatch).GetField("MergeBatchSequencePort", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic), Microsoft.XLANGs.BaseTypes.Polarity.uses, false, HashHelper.HashPort(typeof(RegisterBatch), "MergeBatchSequencePort"), null)};
            // This is computed once per type, and ServiceId returns it for every instance.
            _serviceId = HashHelper.HashServiceType(typeof(RegisterBatch));
        }

        public RegisterBatch(Guid instanceId, Microsoft.BizTalk.XLANGs.BTXEngine.BTXSession session, Microsoft.BizTalk.XLANGs.BTXEngine.BTXEvents tracker) :
                base(instanceId, session, "RegisterBatch", tracker)
        {
            // Segment 0 runs the root's code and segment 1 runs the scope's code. These indexes
            // must match the _segments index that each segmentN reads and the index that each
            // context's InitialSegment returns.
            this._segments = new Microsoft.XLANGs.Core.Segment[] {
                new Segment(new Segment.SegmentCode(this.segment0), 0, 0, 0),
                new Segment(new Segment.SegmentCode(this.segment1), 1, 1, 1)};
            _rootContext = new __RegisterBatch_root_0(this);
            // Slot 1 stays null until segment0's case 0 creates the scope. Both segments cast the
            // slots by position, so slot 0 must hold the root and slot 1 the scope.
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

        public override Microsoft.XLANGs.Core.CorrelationType[] CorrelationTypes
        {
            // There are no correlation types. The send and the receive in segment1 pass null where
            // correlations would go.
            get { return null; }
        }

        /// <summary>Root: takes the exec's argument, runs the scope, then ends the instance.</summary>
        public Microsoft.XLANGs.Core.StopConditions segment0(Microsoft.XLANGs.Core.StopConditions stopOn)
        {
            Segment __segment = this._segments[0];
            __RegisterBatch_root_0 __root = ((__RegisterBatch_root_0)(this._stateMgrs[0]));
            // On a first run slot 1 is still null, so __scope is null until case 0 assigns it. On
            // a resume at case 1 it is read back from state.
            __RegisterBatch_1 __scope = ((__RegisterBatch_1)(this._stateMgrs[1]));
            switch (__segment.Progress)
            {
                case 0:
                    this.MergeBatchSequencePort = new MergeBatchSequencePortType(0, this);
                    // Arguments[0] must be an sp_MergeBatchSequence; an argument of any other type
                    // makes this cast throw InvalidCastException.
                    __root.__request = ((ESB.Extensions.Resolutions.sp_MergeBatchSequence)(this.Arguments[0]));
                    __root.PrologueCompleted = true;
                    __scope = new __RegisterBatch_1(this);
                    this._stateMgrs[1] = __scope;
                    // This starts segment1 through the scope context. segment0 then blocks until
                    // segment1 calls PredecessorDone.
                    __root.StartContext(__segment, __scope);
                    // Progress moves to 1 before the return, so the run after segment1 finishes
                    // enters case 1 and does not create the port and scope again. If recording the
                    // progress fails, the instance pauses.
                    if (!(this.PostProgressInc(__segment, __root, 1)))
                    {
                        return StopConditions.Paused;
                    }
                    return StopConditions.Blocked;
                case 1:
                    // Closing the port, the scope's Finally, ServiceDone and the root's commit run
                    // in this order, with the commit last.
                    this.MergeBatchSequencePort.Close(__root, __segment);
                    __scope.Finally();
                    base.ServiceDone(__segment, __root);
                    __root.OnCommit();
                    return StopConditions.Completed;
                // Any other progress value is treated as already completed.
                default:
                    return StopConditions.Completed;
            }
        }

        /// <summary>Body of the scope: construct the request, send it, receive the response.</summary>
        public Microsoft.XLANGs.Core.StopConditions segment1(Microsoft.XLANGs.Core.StopConditions stopOn)
        {
            Segment __segment = this._segments[1];
            __RegisterBatch_root_0 __root = ((__RegisterBatch_root_0)(this._stateMgrs[0]));
            __RegisterBatch_1 __scope = ((__RegisterBatch_1)(this._stateMgrs[1]));
            // This stays null until GetMessageId in case 1 finds the reply.
            Microsoft.XLANGs.Core.Envelope __envelope = null;
            // The switch reads __segment.Progress on every pass. A case that breaks therefore
            // moves on only because PreProgressInc or PostProgressInc has already advanced
            // Progress, and every other path leaves the loop through a return.
            for (;;)
            {
                switch (__segment.Progress)
                {
                    case 0:
                        System.Xml.XmlDocument __body = new System.Xml.XmlDocument();
                        // The writer from AppendChild commits its XML to __body when it is closed.
                        // The using block must end before LoadFrom reads the document.
                        using (System.Xml.XmlWriter __writer = __body.CreateNavigator().AppendChild())
                        {
                            new System.Xml.Serialization.XmlSerializer(typeof(ESB.Extensions.Resolutions.sp_MergeBatchSequence)).Serialize(__writer, __root.__request);
                        }
                        __scope.__Request = new MergeBatchSequenceRequestMT("Request", __scope);
                        __scope.__Request.Body.LoadFrom(__body);
                        // The reference taken here is released in case 2.
                        __scope.RefMessage(__scope.__Request);
                        __scope.__Request.ConstructionCompleteEvent(true);
                        // Progress moves to 1 before the send, so a resume after the send waits
                        // for the reply instead of sending the request a second time.
                        this.PreProgressInc(__segment, __scope, 1);
                        this.MergeBatchSequencePort.SendMessage(0, __scope.__Request, null, null, __scope, __segment, ActivityFlags.None);
                        break;
                    case 1:
                        // The segment blocks at case 1 until the reply arrives, and a resume
                        // enters this wait again.
                        if (!(this.MergeBatchSequencePort.GetMessageId(null, __segment, __scope, out __envelope)))
                        {
                            return StopConditions.Blocked;
                        }
                        __scope.__Response = new MergeBatchSequenceResponseMT("Response", __scope);
                        this.MergeBatchSequencePort.ReceiveMessage(0, __envelope, __scope.__Response, null, __scope, __segment);
                        __scope.RefMessage(__scope.__Response);
                        // Progress reaches 2 only after the receive, so the response is already
                        // held when case 2 runs.
                        this.PostProgressInc(__segment, __scope, 2);
                        break;
                    case 2:
                        System.Xml.XmlDocument __responseBody = ((System.Xml.XmlDocument)(__scope.__Response.Body.RetrieveAs(typeof(System.Xml.XmlDocument))));
                        // The reply body is decoded back into sp_MergeBatchSequenceResponse. XML
                        // that does not match that type makes Deserialize throw
                        // InvalidOperationException.
                        ESB.Extensions.Schemas.EsbBatchDb.sp_MergeBatchSequenceResponse __result = ((ESB.Extensions.Schemas.EsbBatchDb.sp_MergeBatchSequenceResponse)(new System.Xml.Serialization.XmlSerializer(typeof(ESB.Extensions.Schemas.EsbBatchDb.sp_MergeBatchSequenceResponse)).Deserialize(new System.Xml.XmlNodeReader(__responseBody))));
                        // With BatchId "B1" and ReturnValue 3, this writes "Batch B1 now has 3
                        // sequences registered."
                        System.Diagnostics.Trace.WriteLine(("Batch " + __root.__request.BatchId + " now has " + System.Convert.ToString(__result.ReturnValue) + " sequences registered."));
                        // Both messages are unreferenced before their fields are cleared. This
                        // balances the RefMessage calls in cases 0 and 1.
                        __scope.UnrefMessage(__scope.__Request);
                        __scope.UnrefMessage(__scope.__Response);
                        __scope.__Request = null;
                        __scope.__Response = null;
                        __scope.OnCommit();
                        // Marking segment 1 done and notifying segment 0 is what lets segment0
                        // resume at its case 1.
                        __segment.SegmentDone();
                        this._segments[0].PredecessorDone(this);
                        return StopConditions.Completed;
                    default:
                        return StopConditions.Completed;
                }
            }
        }

        [System.SerializableAttribute()]
        public class __RegisterBatch_root_0 : Microsoft.XLANGs.Core.ServiceContext
        {
            internal ESB.Extensions.Resolutions.sp_MergeBatchSequence __request;

            public __RegisterBatch_root_0(Microsoft.XLANGs.Core.Service svc) :
                    base(svc, "RegisterBatch")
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

        [System.SerializableAttribute()]
        public class __RegisterBatch_1 : Microsoft.XLANGs.Core.LongRunningTransaction
        {
            /// <summary>
            /// These UserVariable names match the names passed to the message constructors in
            /// segment1.
            /// </summary>
            [Microsoft.XLANGs.Core.UserVariableAttribute("Request")]
            internal MergeBatchSequenceRequestMT __Request;

            [Microsoft.XLANGs.Core.UserVariableAttribute("Response")]
            internal MergeBatchSequenceResponseMT __Response;

            public __RegisterBatch_1(Microsoft.XLANGs.Core.Service svc) :
                    base(svc, "RegisterBatch")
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
