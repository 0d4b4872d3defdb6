/*
 * Abstract base for configuration checks. The constructor stores a logger and timeout and starts
 * an empty case-insensitive result map. Derived classes implement Exec.
 */
using System;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.Config
{
    public abstract class ConfigBase
    {
        protected Logger Logger { get; set; } = null;

        protected ConfigBase(Logger logger, int timeout){
            Logger = logger;
            CheckResultList = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Timeout = timeout;
        }

        public int Timeout { get; protected set; } = 0;
        public string Data { get; protected set; } = null;
        public Dictionary<string, string> CheckResultList { get; private set; }

        public abstract bool Exec(ExecData data);
        
        public void SetCheckResultList(Dictionary<string, string> checkResultList)
        {
            if (checkResultList != null)
            {
                // The supplied dictionary is kept as given, so its own key comparer replaces the
                // case-insensitive one. A null argument keeps the current map.
                this.CheckResultList = checkResultList;
            }
        }

    }
}
