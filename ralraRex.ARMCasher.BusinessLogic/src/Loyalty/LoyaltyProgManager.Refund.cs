using System.Collections.Generic;
using System.Linq;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Итоги возврата по программам лояльности: один слип на программу.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>
        /// Сводит итоги возврата списаний и отмены начислений: у программы, где есть оба, — один итог
        /// (строки списания, затем начисления); программы в порядке их типа.
        /// </summary>
        public static IEnumerable<ILpTransResult> GetMergedLpResults(
            Dictionary<LoyaltyType, ILpTransResult> resultDebit, Dictionary<LoyaltyType, ILpTransResult> resultCharge)
        {
            foreach (LoyaltyType type in resultDebit.Keys.Union(resultCharge.Keys).OrderBy(t => t))
            {
                ILpTransResult debit, charge;
                resultDebit.TryGetValue(type, out debit);
                resultCharge.TryGetValue(type, out charge);
                if (debit == null || charge == null)
                {
                    yield return debit ?? charge;
                    continue;
                }
                LpTransResult d = debit as LpTransResult, c = charge as LpTransResult;
                if (d != null && c != null)
                    yield return new LpTransResult(d.ProgramName, d.Lines.Concat(c.Lines));
                else
                {
                    yield return debit;
                    yield return charge;
                }
            }
        }
    }
}
