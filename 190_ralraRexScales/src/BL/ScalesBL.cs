/*
 * Data access for scale devices and their weighed goods, where each method opens its own
 * SqlConnection from the stored connection string, runs one stored procedure and disposes both
 * before returning. Read methods map reader columns by position into Scales and ScalesGoods
 * objects, so each procedure's column order must match the ordinals used here. Write methods pass
 * named parameters, and most also send the static current-user id, which is captured once when the
 * class is first used. The only state kept between calls is the connection string and that user
 * id, so no method depends on another having run first.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ralraRex.MetaData.Client;
using ralraRex.Scales.Model;

namespace ralraRex.Scales.BL
{
    /// <summary>
    /// Бизнес-логика для работы с весами
    /// </summary>
    public class ScalesBL
    {
        /// <summary>
        /// Строка подключения к базе данных
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// Текущий пользователь
        /// </summary>
        private static readonly Guid CurrentUserId = SecurityContextEx.USER_GUID;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connectionString">Строка подключения к базе данных</param>
        public ScalesBL(string connectionString)
        {
            // The string is only stored here; each method below creates, opens and disposes its
            // own connection from it, so no connection stays open between calls.
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Получить список весов
        /// </summary>
        /// <returns></returns>
        public List<Model.Scales> GetScales()
        {
            // The list stays empty when the procedure returns no rows, and it is returned only
            // after every row is read, so an exception on any row loses the rows read before it.
            var scalesList = new List<Model.Scales>();
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                // Columns are read by position: 0 is the Guid id, 1 the name, 2 the IP address
                // text and 3 the int password. A NULL in any of them, or IP text that
                // IPAddress.Parse rejects, throws and ends the whole read.
                using (var cmd = new SqlCommand("USP_GET_SCALES", conn) { CommandType = CommandType.StoredProcedure })
                using (var dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Status is not read from the database; every loaded scale starts with
                        // "?".
                        scalesList.Add(new Model.Scales
                        {
                            IdScales = dataReader.GetGuid(0),
                            Name = dataReader.GetString(1),
                            IPAddress = IPAddress.Parse(dataReader.GetString(2)),
                            Pwd = dataReader.GetInt32(3),
                            Status = "?"
                        });
                    }
                }
            }
            return scalesList;
        }

        /// <summary>
        /// Сохранить весы
        /// </summary>
        /// <param name="scales">Весы</param>
        public void SaveScales(Model.Scales scales)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_SAVE_SCALES", conn) { CommandType = CommandType.StoredProcedure })
                {
                    // A null IdScales is sent as DBNull.Value rather than null, because a
                    // parameter whose value is null is treated as not supplied, and the procedure
                    // call would fail for a missing argument.
                    if (scales.IdScales != null)
                        cmd.Parameters.AddWithValue("@IdScales", scales.IdScales);
                    else
                        cmd.Parameters.AddWithValue("@IdScales", DBNull.Value);
                    cmd.Parameters.AddWithValue("@Name", scales.Name);
                    // The address is stored as text, in the form GetScales parses back with
                    // IPAddress.Parse. IPAddress must be set, or ToString throws here before the
                    // command runs.
                    cmd.Parameters.AddWithValue("@IPAddress", scales.IPAddress.ToString());
                    cmd.Parameters.AddWithValue("@Pwd", scales.Pwd);
                    // The user id is the value captured once from SecurityContextEx; it is not
                    // re-read per call.
                    cmd.Parameters.AddWithValue("@IdUser", CurrentUserId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Удалить весы
        /// </summary>
        /// <param name="idScales">Идентификатор весов</param>
        public void DeleteScales(Guid idScales)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_DELETE_SCALES", conn) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("@IdScales", idScales);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// Получить список весового товара
        /// </summary>
        /// <returns></returns>
        public List<ScalesGoods> GetScalesGoods()
        {
            var list = new List<ScalesGoods>();
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_GET_SCALES_GOODS", conn) { CommandType = CommandType.StoredProcedure })
                using (var dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Columns 0–3 and 8 are read without a NULL check, so they must be
                        // non-NULL, while columns 4–7 (scales code, price count, min and max
                        // price) map NULL to null. For example, goods with no prices arrive with
                        // PriceCount null, which ScalesGoods.Price shows as "(нет)"; with
                        // PriceCount 1 and PriceMax 12.5 it shows "12.50".
                        list.Add(new ScalesGoods {
                            IdGoodsGUID = dataReader.GetGuid(0),
                            Name = dataReader.GetString(1),
                            Code = dataReader.GetString(2),
                            Country = dataReader.GetString(3),
                            ScalesCode = dataReader.IsDBNull(4) ? (int?)null: dataReader.GetInt32(4),
                            PriceCount = dataReader.IsDBNull(5) ? (int?)null : dataReader.GetInt32(5),
                            PriceMin = dataReader.IsDBNull(6) ? (decimal?)null : dataReader.GetDecimal(6),
                            PriceMax = dataReader.IsDBNull(7) ? (decimal?)null : dataReader.GetDecimal(7),
                            IdGoods = dataReader.GetInt64(8)
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Добавить весовой товар из номенклатуры
        /// </summary>
        /// <param name="idGoods"></param>
        public void AddScalesGoods(Guid idGoods)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_ADD_SCALES_GOODS", conn) { CommandType = CommandType.StoredProcedure })
                {
                    // Goods are picked by their Guid from the nomenclature, and the acting user id
                    // is sent with them.
                    cmd.Parameters.AddWithValue("@IdGoods", idGoods);
                    cmd.Parameters.AddWithValue("@IdUser", CurrentUserId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Удалить весовой товар
        /// </summary>
        /// <param name="idGoods"></param>
        public void DeleteScalesGoods(Guid idGoods)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_DELETE_SCALES_GOODS", conn) { CommandType = CommandType.StoredProcedure })
                {
                    // Unlike adding, removal sends only the goods Guid and no user id.
                    cmd.Parameters.AddWithValue("@IdGoods", idGoods);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Задать весовому товару код
        /// </summary>
        /// <param name="idGoods">Идентификатор</param>
        /// <param name="code">Код</param>
        public void SetScalesGoodsCode(Guid idGoods, int code)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_SET_SCALES_GOODS_CODE", conn) { CommandType = CommandType.StoredProcedure })
                {
                    // The code is an int, the same type as the nullable ScalesCode column that
                    // GetScalesGoods reads, and it is sent together with the acting user id.
                    cmd.Parameters.AddWithValue("@IdGoods", idGoods);
                    cmd.Parameters.AddWithValue("@Code", code);
                    cmd.Parameters.AddWithValue("@IdUser", CurrentUserId);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Задать весовому товару штрих-код
        /// </summary>
        /// <param name="idGoods">Идентификатор товара</param>
        /// <param name="barcode">Штрих-код</param>
        public void SetScalesGoodsBarcode(long idGoods, string barcode)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("USP_SET_SCALES_GOODS_BARCODE", conn) { CommandType = CommandType.StoredProcedure })
                {
                    // Here goods are identified by the long IdGoods (column 8 in GetScalesGoods)
                    // rather than by the Guid the other goods methods take, and no user id is
                    // sent.
                    cmd.Parameters.AddWithValue("@IdGoods", idGoods);
                    cmd.Parameters.AddWithValue("@Barcode", barcode);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
