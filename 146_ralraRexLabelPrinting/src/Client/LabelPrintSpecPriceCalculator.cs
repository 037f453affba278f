/*
 * Computes a special price for a lot and a marked-up sale price, both taken from stored
 * procedures. GetSprecPrice calls one procedure through CustomDataService and converts its scalar
 * result to a decimal. SQL failures come back through errorText rather than as exceptions.
 * GetSpecPriceMarkUp opens its own SqlConnection to read a mark-up percentage on the first call
 * only, caches it in _specPriceMarkUpPercent and applies it to each sale price passed in.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.LabelPrinting.Client
{
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using System;
    using System.Windows.Forms;
    using ralraRex.LabelPrinting.Server;

    internal class LabelPrintSpecPriceCalculator
    {
        #region Private Members

        /// <summary>
        /// Null means the percentage has not been fetched yet; once set it is reused for the
        /// lifetime of the instance.
        /// </summary>
        private decimal? _specPriceMarkUpPercent;

        #endregion

        #region Methods

        /// <summary>
        /// Returns true with the converted price on success; on a SqlException it returns false
        /// with the message and price left at 0, while any other exception propagates to the
        /// caller.
        /// </summary>
        public bool GetSprecPrice(Guid idLotGlobal, out decimal price, out string errorText)
        {
            price = 0;
            errorText = null;
            try
            {                       
                var specPrice = CustomDataService.ExecStoredProc("DISCOUNT2_CALC_LOT_SPEC_PRICE", new[]
                    {
                        CustomDataService.CreateNullableSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier,
                                                                     idLotGlobal)
                    }).AsScalar();

                price = Utils.GetDecimal(specPrice);

                return true;
            }
            catch (SqlException ex)
            {
                errorText = ex.Message;
                return false;
            }
        }


        #endregion

        public decimal GetSpecPriceMarkUp(decimal salePrice)
        {
            if(_specPriceMarkUpPercent == null)
            {
                using (var connection = new SqlConnection(new DataService_BL().ConnectionString))
                {
                    using (var command = new SqlCommand("USP_GET_SPECIAL_PRICE_MARK_UP_PERC", connection)
                                             { CommandType = CommandType.StoredProcedure})
                    {
                        var param = new SqlParameter("SPEC_PRICE_MARK_UP_PERC", SqlDbType.Decimal)
                                        {
                                            Direction = ParameterDirection.Output,
                                            Precision = 18,
                                            Scale = 4
                                        };

                        command.Parameters.Add(param);

                        connection.Open();

                        command.ExecuteNonQuery();

                        // A database NULL becomes 0, meaning no mark-up, and is cached too, so the
                        // procedure is not called again.
                        _specPriceMarkUpPercent = param.Value == DBNull.Value
                                               ? 0m
                                               : (decimal) param.Value;
                    }
                }
            }

            // For example, a sale price of 100 with a cached percentage of 15 gives 100 + 100 *
            // 0.15 = 115.
            return salePrice + salePrice*(_specPriceMarkUpPercent.Value/100);
        }
    }
}
