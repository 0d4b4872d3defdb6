/*
 * Runs queued requests one at a time on a single worker thread, drawing from a HIGH and a LOW
 * queue. The worker checks HIGH first, and after running one request it starts the scan again from
 * HIGH, so LOW requests wait while HIGH has work. Nothing runs until Start is called. Finish only
 * asks the loop to stop, while WaitForFinish and Dispose also join the thread. Subclasses can
 * override DoEvent to handle request ids other than UserMethod.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using DelegateAfter = BomVmLogViewer.RequestMethodData.AfterDelegate;
using DelegateBefore = BomVmLogViewer.RequestMethodData.BeforeDelegate;

namespace BomVmLogViewer
{
    public class RequestQueue : IDisposable
    {
        public enum Priority
        {
            HIGH,
            LOW,

            /// <summary>
            /// MAX is the number of priorities, used to size and scan the queue list; it is not a
            /// queue itself.
            /// </summary>
            MAX,
        }
        protected List<Queue<RequestMethodData>> _QueueList;
        protected Thread _Thread;
        /// <summary>
        /// Loop condition read by the worker thread; clearing it ends the loop after the current
        /// request or sleep.
        /// </summary>
        protected bool _RoopFlg = true;

        protected object _syncLock = new object();

        public RequestQueue()
        {
            _QueueList = new List<Queue<RequestMethodData>>();
            for (int i = 0; i < (int)Priority.MAX; i++)
            {
                _QueueList.Add(new Queue<RequestMethodData>());
            }
            _Thread = null;
        }

        public void Dispose()
        {
            WaitForFinish();
        }

        /// <summary>
        /// Returns false if a worker thread already exists. The flag is set before the thread
        /// starts so that the loop is entered.
        /// </summary>
        public bool Start()
        {
            lock (_syncLock)
            {
                if (_Thread != null)
                {
                    return false;
                }
                _Thread = new Thread(ThreadMain);
                _Thread.Name = "スレッド管理";
                _RoopFlg = true;
                _Thread.Start();
            }
            return true;
        }
        /// <summary>
        /// Only clears the loop flag and returns at once. _Thread stays set, so Start keeps
        /// returning false until WaitForFinish clears it.
        /// </summary>
        public bool Finish()
        {
            lock (_syncLock)
            {
                if (_Thread == null)
                {
                    return false;
                }
                _RoopFlg = false;
            }
            return true;
        }
        /// <summary>
        /// Blocks until the worker leaves its loop, which can take up to the one-second idle sleep
        /// or as long as the running request.
        /// </summary>
        public bool WaitForFinish()
        {
            lock (_syncLock)
            {
                if (_Thread == null)
                {
                    return false;
                }
                _RoopFlg = false;
                _Thread.Join();
                _Thread = null;
            }
            return true;
        }

        /// <summary>
        /// Pushes to LOW priority.
        /// </summary>
        public bool QueuePush(Delegate method, params object[] args)
        {
            return QueuePush(new RequestMethodData(method, args));
        }

        public bool QueuePush(RequestMethodData request, Priority prio = Priority.LOW)
        {
            // _QueueList serves as the lock for queue access, separate from _syncLock, which
            // guards the thread state.
            lock (_QueueList)
            {
                _QueueList[(int)prio].Enqueue(request);
            }
            return true;
        }
        public void QueueClear(Priority prio = Priority.LOW)
        {
            lock (_QueueList)
            {
                _QueueList[(int)prio].Clear();
            }
        }
        protected void ThreadMain()
        {
            while (_RoopFlg)
            {
                RequestMethodData request;
                int i = 0;
                // Scans from HIGH to LOW and handles at most one request per pass.
                for (; i < (int)Priority.MAX; i++)
                {
                    int count;

                    lock (_QueueList)
                    {
                        count = _QueueList[i].Count;
                    }
                    if (0 < count)
                    {
                        try
                        {
                            // Dequeue runs under a second lock. If a QueueClear runs between the
                            // count and this call, the queue is empty and the catch moves on to
                            // the next priority.
                            lock (_QueueList)
                            {
                                request = _QueueList[i].Dequeue();
                            }
                        }
                        catch
                        {
                            continue;
                        }
                        // Exceptions from BeforeMethod or the request are caught and handed to
                        // AfterMethod, so one failing request does not stop the worker.
                        Exception ex = null;
                        try
                        {
                            bool ret = true;
                            if (request.BeforeMethod != null)
                            {
                                ret = request.BeforeMethod();
                            }
                            if (ret)
                            {
                                DoEvent(request.RequestId, request.MethodArgs);
                            }
                        }
                        catch (Exception exception)
                        {
                            ex = exception;
                        }
                        finally
                        {
                            if (request.AfterMethod != null)
                            {
                                request.AfterMethod(ex);
                            }
                        }
                        // Restarts the scan at HIGH after each request.
                        break;
                    }
                }
                // Sleeps one second only when every queue was empty, so queued work is picked up
                // within about a second.
                if (i >= (int)Priority.MAX)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        protected virtual void DoEvent(RequestIdBase requestId, params object[] methodArgs)
        {
            if (RequestIdBase.UserMethod == requestId)
            {
                DoEvent_UserMethod(methodArgs);
            }
        }
        /// <summary>
        /// args[0] is the delegate and the rest are its arguments. With no further arguments, null
        /// is passed, which DynamicInvoke accepts for a parameterless delegate.
        /// </summary>
        protected void DoEvent_UserMethod(params object[] args)
        {
            object[] method_args = null;
            if (1 < args.Length)
            {
                method_args = new object[args.Length-1];
                for (int i = 1; i < args.Length; i++)
                {
                    method_args[i-1] = args[i];
                }
            }
            ((Delegate)args[0]).DynamicInvoke(method_args);
        }
    }
}
