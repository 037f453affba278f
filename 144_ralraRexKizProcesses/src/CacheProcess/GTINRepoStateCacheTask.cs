/*
 * Refreshes a cache of code states from the rows returned by the USP_KIZ_LOAD_SUCCESS stored
 * procedure. OnExecute waits on RefreshGtins, which reads every row and takes its first
 * non-STATE_OUTER column as the operation id and that column's value as the code. It raises the
 * cached state for that id and code when the parsed outer state is higher. Per-id counts of
 * non-blank codes are then traced as a one-line summary, and any exception is caught and traced
 * through Kz.Guard.Raise.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.CacheProcess
{
    public class GTINRepoStateCacheTask : GTINTask
    {
        public GTINRepoStateCacheTask()
            : base(null, new GTINCacheLifeTimeManager())
        {
        }

        protected override void OnExecute()
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(new GTINInfo("Обновление кеша подтвержденных КИЗ:"));

                Kz.Async.Wait(() => RefreshGtins());
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(Kz.Guard.Raise(e));
            }
        }

        private async Task RefreshGtins()
        {
            await Kz.Async.Run(() =>
            {
                var result = Kz.Async.Wait<IEnumerable<DataRowEntity>>(
                    () => Kz.AsyncDB.SP("USP_KIZ_LOAD_SUCCESS").Execute());

                var counter = new Dictionary<string, int>();

                foreach (var row in result)
                {
                    var dict = row.Entity as Dictionary<string, object>;
                    if (dict != null)
                    {
                        var id = GetOperationId(dict);
                        // An id is registered with 0 before its code is checked, so an id whose
                        // codes are all blank still appears as "id(0)" in the summary.
                        if (!counter.ContainsKey(id))
                            counter.Add(id, 0);

                        var cis = GTINUtils.As<string>(dict[id]);

                        if (!string.IsNullOrWhiteSpace(cis))
                        {
                            var outerState = GTINUtils.As<string>(dict["STATE_OUTER"]);
                            EKizStateOuter parsedState;
                            // An outer state that fails to parse, ignoring case, becomes 0.
                            int newState = Enum.TryParse<EKizStateOuter>(outerState, true, out parsedState) ? (int)parsedState : 0;
                            int currentState = Kz.Cache.State.GetState(id, cis);
                            // States only move upward: with a cached 3 and a new 2, nothing is
                            // written.
                            if (newState > currentState)
                                Kz.Cache.State.SetState(id, cis, newState);
                            // Counts each non-blank code, whether or not its state changed.
                            counter[id]++;
                        }
                    }
                }

                Trace.WriteLine(new GTINInfo(CacheStatistic(counter)));
                
            });
        }

        private string GetOperationId(Dictionary<string, object> dict)
        {
            // Returns the first key whose upper-case form is not STATE_OUTER, or an empty string
            // when there is no such key.
            foreach (var key in dict.Keys)
                if (key.ToUpper() != "STATE_OUTER")
                    return key;
            return string.Empty;
        }

        private static string CacheStatistic(Dictionary<string, int> counter)
        {
            var sb = new StringBuilder();
            foreach (var pair in counter)
            {
                if (sb.Length > 0)
                    sb.Append(", ");
                // For a counter of {A: 2, B: 0}, this builds "A(2), B(0)" in dictionary
                // enumeration order.
                sb.AppendFormat("{0}({1})", pair.Key, pair.Value); 
            }
            return sb.ToString();
        }
    }
}
