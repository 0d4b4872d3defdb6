/*
 * Keeps one named mutex for the process: MutexMake creates it and MutexValue returns that same
 * instance, which stays null until MutexMake has run.
 */
using System.Threading;

namespace BomEasySettingInstaller
{
    /// <summary>
    /// mutexの作成
    /// </summary>
    static class Mutexcls
    {
        private static Mutex m_mutex;
        /// <summary>
        /// MutexMake 
        /// 引数なし
        /// </summary>

        public static void MutexMake()
        {
            // Created unowned (false); because it has a name, other processes can open the same
            // mutex by cINSTANCE name cMutexName.
            m_mutex = new Mutex(false, controlvalue.cMutexName);
        }
        /// <summary>
        /// MutexValue
        /// 引数なし
        /// </summary>
        public static Mutex MutexValue
        {
            get
            {
                return m_mutex;
            }
        }
    }
}
