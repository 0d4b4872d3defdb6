using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.Config
{
    /// <summary>
    /// The params of one sequence step, looked up by their type name.
    /// </summary>
    public class ExecData
    {
        private readonly List<SequenceParam> _params;

        public ExecData(List<SequenceParam> param)
        {
            _params = param ?? new List<SequenceParam>();
        }

        public string GetSingleParam(string name)
        {
            return GetParams(name).FirstOrDefault();
        }

        /// <summary>
        /// An absent name gives an empty array.
        /// </summary>
        public string[] GetParams(string name)
        {
            return _params.Where(o => string.Equals(o.Type, name, StringComparison.OrdinalIgnoreCase))
                .Select(o => o.Value ?? string.Empty).ToArray();
        }
    }
}
