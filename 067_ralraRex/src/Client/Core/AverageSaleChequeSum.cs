/*
 * Status calculator that sums SALE_SUM and SALE over every row of the table and formats their
 * quotient with the item's format string.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;


namespace ralraRex.Client.Core
{
    public class AverageSaleChequeSum:IStatusInfoCalculator
    {
        #region IStatusInfoCalculator Members

        public string Execute(DataTable table, StatusInfoItem item)
        {

            // - Суммарная продажа / рассчитанное по формуле количество = средний чек
            var cheque_sum = new decimal(0);
            var count_sale = new decimal(0);

            foreach (DataRow row in table.Rows)
            {
                cheque_sum += Utils.GetDecimal(row, "SALE_SUM");
                count_sale += Utils.GetDecimal(row, "SALE");
            }

            // An empty table or all-zero SALE values give an empty string instead of dividing by
            // zero. For example, SALE_SUM 100 and 50 with SALE 2 and 1 gives 150 / 3 = 50.
            if (count_sale == 0)
            {
                return string.Empty;
            }

            return string.Format(item.Format, cheque_sum / count_sale);
        }

        #endregion
    }
}
