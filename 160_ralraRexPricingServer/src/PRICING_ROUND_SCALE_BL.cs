/*
 * Business logic for the rounding-scale reference table, reached both through BusinessLogicBase
 * and through the IDictionaryBL members List, Load and Delete. Reads and deletes go through one
 * PRICING_ROUND_SCALE_DALC, while Overrides bypasses it and calls a SQL scalar function on its own
 * connection to test a low–high range for a given scheme and type.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using System.Data;
using ralraRex.Common.Params;
using System.Collections;


namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Бизнес-логика для работы со справочником шкал ограничений округления PRICING_ROUND_SCALE
    /// </summary>
    public partial class PRICING_ROUND_SCALE_BL : BusinessLogicBase, IDictionaryBL
    {
        private PRICING_ROUND_SCALE_DALC dalc = new PRICING_ROUND_SCALE_DALC();

        /// <summary>
        /// Конструктор класса PRICING_ROUND_SCALE_BL
        /// </summary>
        public PRICING_ROUND_SCALE_BL()
        {
            dalc = new PRICING_ROUND_SCALE_DALC();
        }

        public override DALCBase mainDALC
        { get { return dalc; } }

        /// <summary>
        /// Проверка непротиворечивости диапазонов округления
        /// </summary>
        /// <param name="high">Верхняя граница диапазона</param>
        /// <param name="low">Нижняя граница диапазона</param>
        /// <param name="objId">Схема округления</param>
        /// <param name="objTypeId">Вид предложения</param>
        /// <returns>true - противоречит, false - нет</returns>
        public bool Overrides(decimal high, decimal low, long objId, long objTypeId)
        {
            // Переменная результата
            bool result = false;

            // Uses its own connection from ConfigSystem.Configuration.ConnectionString, closed by
            // the using block even when the call throws.
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                // The function's bit result is assigned to @res and read back through the output
                // parameter; AddWithValue infers decimal for high and low and bigint for the two
                // ids.
                using (SqlCommand cmd = new SqlCommand("SET @res = dbo.fn_pricing_round_scale_limit_overrides(@high, @low, @objId, @objTypeId)", conn))
                {
                    cmd.Parameters.AddWithValue("@high", high);
                    cmd.Parameters.AddWithValue("@low", low);
                    cmd.Parameters.AddWithValue("@objId", objId);
                    cmd.Parameters.AddWithValue("@objTypeId", objTypeId);

                    SqlParameter prm = new SqlParameter("@res", SqlDbType.BigInt);
                    prm.SqlDbType = SqlDbType.Bit;
                    prm.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(prm);

                    conn.Open();
                    try
                    {
                        cmd.ExecuteNonQuery();
                        result = (bool)cmd.Parameters["@res"].Value;
                        conn.Close();
                    }

                    catch (Exception ex)
                    {
                        conn.Close();
                        throw ex;
                    }

                    return result;
                }
            }
        }

        #region IDictionaryBL Members

        /// <summary>
        /// Реализация intarface IDictionaryBL
        /// </summary>
        public ArrayList List(string filter)
        {
            // An empty ParamSet goes to LoadUniversal, and ArrayList.Adapter wraps the returned
            // IList rather than copying it, giving the ArrayList that IDictionaryBL expects.
            ParamSet prms = new ParamSet();

            return ArrayList.Adapter(
                mainDALC.LoadUniversal(prms));

        }

        /// <summary>
        /// Реализация intarface IDictionaryBL
        /// </summary>
        public DomainObject Load(Int64 itemId)
        {
            // Fetches the row by its numeric id through the DALC and casts it to DomainObject; the
            // cast throws if the DALC returns an object of another type.
            return (DomainObject)dalc.GetObject(itemId, false);
        }

        /// <summary>
        /// Реализация intarface IDictionaryBL
        /// </summary>
        public void Delete(Int64 itemId, Boolean deleting)
        {
            // With deleting false the call does nothing; otherwise the id goes to the DALC as its
            // decimal string, so 42 becomes "42".
            if (deleting)
            {
                string s = itemId.ToString();

                dalc.Delete(s);
            }
        }

        #endregion
    }
}
