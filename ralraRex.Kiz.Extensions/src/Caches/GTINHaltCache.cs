/*
 * Keeps the halted codes trimmed and compared ordinally, so matching is case-sensitive. Load
 * rebuilds the set from USP_KIZ_HALT_LOAD, and Contains checks a trimmed code against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Коды, оборот которых приостановлен (процедура USP_KIZ_HALT_LOAD).
    /// </summary>
    public class GTINHaltCache
    {
        HashSet<string> _codes = new HashSet<string>(StringComparer.Ordinal);

        public int Count
        {
            get { return _codes.Count; }
        }

        /// <summary>Код приостановлен.</summary>
        public bool Contains(string code)
        {
            return !string.IsNullOrWhiteSpace(code) && _codes.Contains(code.Trim());
        }

        /// <summary>Перечитать список приостановленных кодов.</summary>
        public void Load()
        {
            var codes = Kz.DB.SP("USP_KIZ_HALT_LOAD")
                .ReturnTypes(typeof(string))
                .Execute()
                .Select(x => x.Entity as string)
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => x.Trim());
            // The new set is built in full and then assigned in one step. Contains keeps using the
            // old set until then, and if reading fails the old set stays.
            _codes = new HashSet<string>(codes, StringComparer.Ordinal);
        }
    }
}
