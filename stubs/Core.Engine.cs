// Stand-in for the XLANG engine core (Microsoft.XLANGs.Core): service instances, their segments and
// scope contexts, and the cooperative scheduling that runs them. Written from what the compiled
// orchestrations call; the real engine can't be had here.
using System;
using System.Collections.Generic;
using Microsoft.BizTalk.XLANGs.BTXEngine;
using Microsoft.XLANGs.BaseTypes;
using Microsoft.XLANGs.RuntimeTypes;

namespace Microsoft.XLANGs.Core
{
    [Flags]
    public enum StopConditions
    {
        Completed = 0x1,
        Done = 0x2,
        Paused = 0x4,
        Blocked = 0x8,
        MayYield = 0x10,
        InBreakpoint = 0x20,
        BreakNow = 0x40,
        Debugger = 0x80,
        Dehydrate = 0x100,
        Bypass = 0x400,
        InvalidCrdState = 0x800,
        LongTransaction = 0x1000,
        EventBoundary = 0x2000,
        OutgoingRqst = 0x4000,
        Initialized = 0x8000,
    }

    public enum ActivityFlags { None, NextActivityPersists }

    /// <summary>An exception the engine could not classify; scopes leave it to their parent.</summary>
    public class UnknownException : Exception
    {
    }

    /// <summary>A fault received on a port; scopes leave it to their parent.</summary>
    public class FaultReceiveException : Exception
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UserVariableAttribute : Attribute
    {
        public UserVariableAttribute(string name) { }
    }

    public sealed class CachedObject
    {
        public CachedObject(Guid id)
        {
        }
    }

    public interface IServiceProxy
    {
    }

    public interface IStateManager
    {
        object TrackDataStream { get; }
    }

    public enum ServiceStatus { Running, Completed, Terminated, Failed }

    /// <summary>
    /// One step of a service body. It runs once all its predecessors are done: a segment waiting on a
    /// started scope counts that scope as its predecessor, and one waiting on a receive runs again
    /// when a message arrives for it.
    /// </summary>
    public class Segment
    {
        public delegate StopConditions SegmentCode(StopConditions stopOn);

        private readonly SegmentCode _code;
        private int _waitingFor;
        internal bool Cancelled;

        public Segment(SegmentCode code, int predecessors, int contextIndex, int index)
        {
            _code = code;
            _waitingFor = predecessors;
            ContextIndex = contextIndex;
        }

        public int ContextIndex { get; }

        public int Progress { get; set; }

        internal bool IsStartSegment => _waitingFor == 0;

        public void PredecessorDone(Service service)
        {
            if (--_waitingFor <= 0)
                service.Schedule(this);
        }

        /// <summary>A segment that is done runs again only when a predecessor or a message wakes it.</summary>
        public void SegmentDone()
        {
        }

        public void Reset(int predecessors)
        {
            Progress = 0;
            _waitingFor = predecessors;
            Cancelled = false;
        }

        internal void WaitForOne()
        {
            _waitingFor = 1;
        }

        internal StopConditions Run()
        {
            return _code((StopConditions)0);
        }
    }

    /// <summary>A scope's state: started by a segment of its parent, ended by commit or by its catch.</summary>
    [Serializable]
    public abstract class Context : IStateManager
    {
        protected Service _service;
        protected Exception _exception;

        protected Context(Service svc, string name)
        {
            _service = svc;
            Name = name;
        }

        public string Name { get; }

        public abstract int Index { get; }

        public abstract Segment InitialSegment { get; }

        public virtual Segment FinalSegment => InitialSegment;

        public virtual int CompensationSegment => -1;

        public virtual bool CombineParentCommit => false;

        public bool PrologueCompleted { get; set; }

        public object TrackDataStream => null;

        internal Context Parent { get; private set; }

        internal Segment StartedBy { get; private set; }

        /// <summary>True from the start of the scope until it commits, ends its catch or is finished.</summary>
        internal bool IsActive { get; private set; }

        internal virtual DateTime? Deadline => null;

        /// <summary>Set once the engine has raised this scope's TimeoutException: a deadline passes once.</summary>
        internal bool TimedOut { get; set; }

        public abstract bool OnError();

        internal void SetError(Exception exception)
        {
            _exception = exception;
        }

        /// <summary>Starts a child scope: its first segment runs, and the calling segment waits for it.</summary>
        public void StartContext(Segment caller, Context child)
        {
            child.Parent = this;
            child.StartedBy = caller;
            child.IsActive = true;
            caller.WaitForOne();
            Segment first = child.InitialSegment;
            first.Reset(1);
            first.PredecessorDone(_service);
        }

        /// <summary>Ends this scope after its catch handler: the segment that started it goes on.</summary>
        internal void EndAfterCatch()
        {
            IsActive = false;
            StartedBy?.PredecessorDone(_service);
        }

        public bool CleanupAndPrepareToCommit(Segment segment) => true;

        public bool PrepareToPendingCommit(Segment segment) => true;

        public void OnCommit()
        {
            IsActive = false;
        }

        public virtual void Finally()
        {
            IsActive = false;
        }

        /// <summary>Nothing is persisted or freed here, so a message needs no reference count.</summary>
        public void RefMessage(XMessage message)
        {
        }

        public void UnrefMessage(XMessage message)
        {
        }

        /// <summary>Keeps a value for a scope that may roll back; nothing rolls back here, so it is the value itself.</summary>
        public object SaveObject(object value, int index) => value;
    }

    [Serializable]
    public abstract class ServiceContext : Context
    {
        protected ServiceContext(Service svc, string name) : base(svc, name) { }
    }

    [Serializable]
    public abstract class LongRunningTransaction : Context
    {
        private readonly DateTime? _deadline;

        protected LongRunningTransaction(Service svc, string name) : base(svc, name) { }

        /// <summary>A scope with a deadline (UTC): the engine raises its TimeoutException once it has passed.</summary>
        protected LongRunningTransaction(Service svc, string name, DateTime timeout) : base(svc, name)
        {
            _deadline = timeout;
        }

        internal override DateTime? Deadline => _deadline;
    }

    [Serializable]
    public abstract class AtomicTransaction : Context
    {
        protected AtomicTransaction(Service svc, string name) : base(svc, name) { }

        public bool Retry { get; set; }

        public bool Batch { get; set; }

        public int Timeout { get; set; }

        public System.Data.IsolationLevel TranIsolationLevel { get; set; }

        /// <summary>One instance runs at a time here, so a lock is always granted.</summary>
        public bool LockRead(int index, Segment segment) => true;

        public bool LockWrite(int index, Segment segment) => true;
    }

    /// <summary>
    /// A running service instance: its segments, its scopes (state managers) and the messages that
    /// arrived for its subscriptions. The session runs its ready segments one at a time.
    /// </summary>
    public abstract class Service : IServiceProxy
    {
        public Segment[] _segments;
        public IStateManager[] _stateMgrs;
        public Context _rootContext;
        protected long _Locks;

        private readonly Queue<Segment> _ready = new Queue<Segment>();
        private readonly Dictionary<Guid, Queue<Envelope>> _inbox = new Dictionary<Guid, Queue<Envelope>>();
        private readonly Dictionary<Guid, Segment> _receiving = new Dictionary<Guid, Segment>();

        protected Service(Guid instanceId, BTXSession session, string name, BTXEvents tracker)
        {
            InstanceId = instanceId;
            Session = session;
            Name = name;
            Tracker = tracker;
        }

        public Guid InstanceId { get; }

        public string Name { get; }

        public BTXSession Session { get; }

        public BTXEvents Tracker { get; }

        public bool IsDebugged => false;

        public ServiceStatus Status { get; private set; }

        /// <summary>Why the instance was terminated or failed.</summary>
        public string Reason { get; private set; }

        /// <summary>The arguments an exec of this service was given.</summary>
        public object[] Arguments { get; internal set; }

        public abstract Guid ServiceId { get; }

        public abstract PortInfo[] PortInformation { get; }

        public abstract CorrelationType[] CorrelationTypes { get; }

        protected virtual Guid[] ActivationSubGuids { get; set; }

        protected virtual bool HasActivation => false;

        protected virtual object StaleStateLock => this;

        public virtual string odXml => null;

        public virtual Guid[] ConvoySetGuids { get; set; }

        public virtual Location[] EventLocations => null;

        public virtual int[][] ProgressLocations => null;

        internal bool HasReadySegment => Status == ServiceStatus.Running && _ready.Count > 0;

        internal IEnumerable<Context> ActiveContexts
        {
            get
            {
                foreach (IStateManager manager in _stateMgrs)
                    if (manager is Context context && context.IsActive)
                        yield return context;
            }
        }

        /// <summary>Static state of generated services stays in their own static fields here.</summary>
        protected static void CacheStaticState(Guid serviceId)
        {
        }

        /// <summary>Makes the segments that wait for nothing ready; called at the end of construction.</summary>
        protected void FinalConstruct()
        {
            foreach (Segment segment in _segments)
                if (segment.IsStartSegment)
                    Schedule(segment);
        }

        internal void SetActivationSubscriptions(Guid[] ids)
        {
            ActivationSubGuids = ids;
        }

        internal void Schedule(Segment segment)
        {
            if (!segment.Cancelled && !_ready.Contains(segment))
                _ready.Enqueue(segment);
        }

        /// <summary>Runs one ready segment; an exception it throws goes to the OnError of its scope.</summary>
        internal void RunNext()
        {
            Segment segment = _ready.Dequeue();
            try
            {
                segment.Run();
            }
            catch (Exception exception)
            {
                if (Status == ServiceStatus.Running)
                    RaiseError((Context)_stateMgrs[segment.ContextIndex], exception);
            }
        }

        /// <summary>
        /// An error in a scope: its segments stop, and its OnError decides. A scope that doesn't handle
        /// it hands it to the scope that started it; when the root doesn't, the instance fails.
        /// </summary>
        internal void RaiseError(Context context, Exception exception)
        {
            for (Context scope = context; scope != null; scope = scope.Parent)
            {
                foreach (Segment segment in _segments)
                    if (segment.ContextIndex == scope.Index)
                        Cancel(segment);
                scope.SetError(exception);
                if (scope.OnError())
                    return;
            }
            End(ServiceStatus.Failed, exception.Message);
        }

        private void Cancel(Segment segment)
        {
            segment.Cancelled = true;
            List<Segment> ready = new List<Segment>(_ready);
            _ready.Clear();
            foreach (Segment other in ready)
                if (other != segment)
                    _ready.Enqueue(other);
            foreach (KeyValuePair<Guid, Segment> waiting in new List<KeyValuePair<Guid, Segment>>(_receiving))
                if (waiting.Value == segment)
                    _receiving.Remove(waiting.Key);
        }

        private void End(ServiceStatus status, string reason)
        {
            Status = status;
            Reason = reason;
            _ready.Clear();
            _receiving.Clear();
        }

        /// <summary>A message for one of this instance's subscriptions (or a port's response).</summary>
        internal void Deliver(Guid subscription, XLANGMessage message)
        {
            Queue<Envelope> queue;
            if (!_inbox.TryGetValue(subscription, out queue))
                _inbox[subscription] = queue = new Queue<Envelope>();
            queue.Enqueue(new Envelope(message));
            Segment waiting;
            if (_receiving.TryGetValue(subscription, out waiting))
            {
                _receiving.Remove(subscription);
                Schedule(waiting);
            }
        }

        /// <summary>Takes the next message of a subscription; without one, the segment waits for it.</summary>
        internal bool TryTake(Guid subscription, Segment segment, out Envelope envelope)
        {
            Queue<Envelope> queue;
            if (_inbox.TryGetValue(subscription, out queue) && queue.Count > 0)
            {
                envelope = queue.Dequeue();
                return true;
            }
            _receiving[subscription] = segment;
            envelope = null;
            return false;
        }

        public bool PostProgressInc(Segment segment, Context context, int progress)
        {
            segment.Progress = progress;
            return true;
        }

        public bool PreProgressInc(Segment segment, Context context, int progress)
        {
            segment.Progress = progress;
            return true;
        }

        public void ServiceDone(Segment segment, Context context)
        {
            End(ServiceStatus.Completed, null);
        }

        public void RequestTerminate(Context context, string reason)
        {
            End(ServiceStatus.Terminated, reason);
        }

        public void OnBeginCatchHandler(int contextIndex)
        {
        }

        public void OnEndCatchHandler(int contextIndex, Segment segment)
        {
            ((Context)_stateMgrs[contextIndex]).EndAfterCatch();
        }

        /// <summary>Starts a new instance of that service on this session with those arguments.</summary>
        public void ExecService(Context context, Type serviceType, object[] arguments)
        {
            Session.Exec(serviceType, arguments);
        }

        public XLANGMessage CreateMessageWrapperForUserCode(XLANGMessage message) => message;

        /// <summary>Copies what user code built into a message of the orchestration's own type.</summary>
        public XMessage UnwrapMessageFromUserCode(XLANGMessage message, Context context, XMessage target)
        {
            target.CopyFrom(message);
            return target;
        }
    }
}
