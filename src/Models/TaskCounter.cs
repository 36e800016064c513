/*
 * Keeps a thread-safe count of outstanding tasks and raises events as the count moves. BeginTask
 * and EndTask change the count under one lock and, still inside that lock, raise TaskCountChanged
 * on every change. BusyStatusChanged fires only when the count crosses between zero and positive,
 * and FinishedQueue fires when EndTask brings the count back to zero. Calls are expected in pairs,
 * and an EndTask with no matching BeginTask throws.
 */
using System;

namespace SYSlog.Models 
{
    public class TaskCounter : IPublicTaskCounter
    {
        /// <summary>
        /// Guards _count and serializes event raising, so handlers see counts in the order the
        /// changes happened.
        /// </summary>
        private readonly object _lock = new object();
        private int _count;

        /// <summary>
        /// The initial count is not checked; a negative start keeps IsBusy false and makes EndTask
        /// throw until enough BeginTask calls lift it above zero.
        /// </summary>
        public TaskCounter(int initialTaskCount)
        {
            _count = initialTaskCount;
        }

        public TaskCounter()
            : this(0)
        {
        }

        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return _count;
                }
            }
        }
        public bool IsBusy
        {
            get
            {
                lock (_lock)
                {
                    return _count > 0;
                }
            }
        }
        public void BeginTask()
        {
            lock (_lock)
            {
                int oldCount = _count;
                bool oldBusy = oldCount > 0;
                _count++;
                // delta is always +1 here and −1 in EndTask; handlers receive it with the new
                // count and busy flag.
                int delta = _count - oldCount;
                bool newBusy = _count > 0;
                if (TaskCountChanged != null)
                {
                    TaskCountChanged(this, delta, _count, newBusy);
                }
                // Fires only on the 0→1 step, where oldBusy is false and newBusy is true.
                if (BusyStatusChanged != null && oldBusy != newBusy)
                {
                    BusyStatusChanged(this, delta, _count, newBusy);
                }
            }
        }

        public void EndTask()
        {
            lock (_lock)
            {
                // Refuses to go below zero, for example on a second EndTask after a single
                // BeginTask.
                if (_count <= 0)
                {
                    throw new Exception(String.Format("Unable to decrement task count since it is currently {0}.", _count.ToString()));
                }
                int oldCount = _count;
                bool oldBusy = oldCount > 0;
                _count--;
                int delta = _count - oldCount;
                bool newBusy = _count > 0;
                if (TaskCountChanged != null)
                {
                    TaskCountChanged(this, delta, _count, newBusy);
                }
                if (BusyStatusChanged != null && oldBusy != newBusy)
                {
                    BusyStatusChanged(this, delta, _count, newBusy);
                }
                // With the count at 1, EndTask raises TaskCountChanged, BusyStatusChanged and
                // FinishedQueue, in that order.
                if (_count == 0 && FinishedQueue != null)
                {
                    FinishedQueue(this, delta, _count, newBusy);
                }
            }
        }

        public event TaskCounterStateChangedEventHandler TaskCountChanged;
        public event TaskCounterStateChangedEventHandler BusyStatusChanged;
        public event TaskCounterStateChangedEventHandler FinishedQueue;
    }
}
