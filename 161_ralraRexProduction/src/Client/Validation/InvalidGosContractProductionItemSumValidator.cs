/*
 * Adds the cached sum of already processed documents to the current document's item amounts and
 * sets warning text when the total exceeds the contract's SUMM.
 */
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.CacheManager;
using System.Linq;
using System.Runtime.CompilerServices;
namespace ralraRex.Production.Client.Validation
{
    internal class InvalidGosContractProductionItemSumValidator
    {
        public static void GetMessage(PRODUCTION production, GOS_CONTRACT gosContract, out string message)
        {
            message = null;
            if (production == null || gosContract == null)
            {
                return;
            }
            decimal procSum = 0m;
            ProductionItemProcSumOfGosContract value = ProductionItemProcSumOfGosContractCacheManager.Cacher.GetValue();
            // A missing cached value counts as zero processed sum.
            if (value != null)
            {
                procSum = value.SumSal;
            }
            decimal currentSum = production.Items.Where(delegate (PRODUCTION_ITEM item)
            {
                // Items with zero or negative quantity or price add nothing.
                return item.Quantity > 0m && item.PriceSal > 0m;
            }).Sum(delegate (PRODUCTION_ITEM item)
            {
                return item.PriceSal * item.Quantity;
            });
            // Example: cached 900 plus items 2×30 gives 960, which warns above SUMM 950 but not at
            // SUMM 960.
            decimal totalSum = procSum + currentSum;
            if (totalSum > gosContract.SUMM)
            {
                // The "#.00" format prints values below 1 without a leading zero, for example .50.
                message = string.Format("Сумма всех проведенных документов вместе с текущим {0:#.00}, допустимая по ГК {1:#.00}", totalSum, gosContract.SUMM);
            }
        }
    }
}
