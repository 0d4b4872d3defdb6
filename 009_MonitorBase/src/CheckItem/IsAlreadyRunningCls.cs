/*
 * Polls the caller's mutex with a zero timeout: true means another holder owns it, false means
 * this call now holds it.
 */
using System.Threading;

namespace CheckItem
{
    static class IsAlreadyRunningCls
    {
        public static bool FnIsAlreadyRunning(Mutex mutex)
        {
            bool bRun = false;

            bool hasHandle = false;
            try
            {
                hasHandle = mutex.WaitOne(0, false);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is still acquired by this wait, so it counts as held.
                hasHandle = true;
            }

            if (!hasHandle)
            {
                bRun = true;
            }
 
            return bRun;
        }
    }
}
