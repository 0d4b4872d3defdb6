/*
 * Packages one queued request: its id, its arguments, and optional hooks that run before and after
 * it. Every instance gets a process-wide, increasing UniqueID. The delegate constructor stores the
 * delegate itself as the first argument under the UserMethod id, which is the layout
 * RequestQueue.DoEvent_UserMethod unpacks.
 */
using System;

using DelegateAfter = BomVmLogViewer.RequestMethodData.AfterDelegate;
using DelegateBefore = BomVmLogViewer.RequestMethodData.BeforeDelegate;

namespace BomVmLogViewer
{
    public class RequestMethodData
    {
        /// <summary>
        /// When this returns false the queue skips the request; AfterDelegate still runs and
        /// receives the caught exception, or null.
        /// </summary>
        public delegate bool BeforeDelegate();
        public delegate void AfterDelegate(Exception exception);

        private static ulong LastUniqueID = 0;
        private static object LastLock = new object();

        public ulong UniqueID { get; private set; }
        public RequestIdBase RequestId { get; private set; }
        public object[] MethodArgs { get; private set; }
        public BeforeDelegate BeforeMethod { get; private set; }
        public AfterDelegate AfterMethod { get; private set; }

        public RequestMethodData(RequestIdBase requestid,
            object[] args,
            BeforeDelegate beforemethod = null,
            AfterDelegate aftermethod = null)
        {
            // The lock keeps ids unique across threads; the first request gets 1.
            lock (LastLock)
            {
                UniqueID = ++LastUniqueID;
            }
            RequestId = requestid;
            MethodArgs = args;
            BeforeMethod = beforemethod;
            AfterMethod = aftermethod;
        }

        public RequestMethodData(Delegate method,
             object[] args,
             BeforeDelegate beforemethod = null,
             AfterDelegate aftermethod = null)
            : this(RequestIdBase.UserMethod, null, beforemethod, aftermethod)
        {
            // Shifts the arguments up one slot, so args {a, b} become {method, a, b}; null args
            // leave only the delegate.
            if (args != null)
            {
                MethodArgs = new object[(args.Length+1)];
                for (int i = 0; i < args.Length; i++)
                {
                    MethodArgs[i+1] = args[i];
                }
            }
            else
            {
                MethodArgs = new object[1];
            }
            MethodArgs[0] = method;
        }
    }
}
