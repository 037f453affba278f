/*
 * Reads and writes order records through stored procedures, and holds the order and item row types
 * that the other classes pass around. Most methods use Dapper to map result columns onto
 * NortavelOrder or NortavelOrderItem by name. Save and GetDocumentNortaVelSettings build
 * SqlCommand objects by hand so they can read output parameters. Every method opens and disposes
 * its own connection from ConnectionString, so calls share no connection or transaction. Save and
 * SaveItems send data as XML made by ObjectXmlSerializer from the XmlProperty-marked properties.
 * CreateMD5 and IsPasswordCorrect check a confirmation code against the hash stored in SMS_CODE.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Dapper;

namespace ralraRex.NortaVel.UI
{
    public class NortavelBL
    {
        /// <summary>
        /// Only stores the string; no connection is opened until a method runs.
        /// </summary>
        public NortavelBL(string connectionString)
        {
            ConnectionString = connectionString;
        }
        /// <summary>
        /// Row shape for order procedures: Dapper fills it by column name, and Save serializes the
        /// properties marked XmlProperty.
        /// </summary>
        public class NortavelOrder
        {
            /// <summary>
            /// Уникальный идентификатор по ID_GLOBAL.
            /// </summary>
            [XmlProperty]
            public Guid ID_NORTAVEL_ORDERS_GLOBAL { get; set; }
            /// <summary>
            /// Имя покупателя.
            /// </summary>
            [XmlProperty]
            public string BUYER_NAME { get; set; }
            /// <summary>
            /// Фамилия покупателя.
            /// </summary>
            [XmlProperty]
            public string BUYER_SURNAME { get; set; }
            /// <summary>
            /// Е-Mail покупателя.
            /// </summary>
            [XmlProperty]
            public string BUYER_EMAIL { get; set; }
            /// <summary>
            /// Телефон покупателя.
            /// </summary>
            [XmlProperty]
            public string BUYER_PHONE { get; set; }
            /// <summary>
            /// СМС код покупателя.
            /// </summary>
            [XmlProperty]
            public string SMS_CODE { get; set; }
            /// <summary>
            /// ID заказа в ЗдравСити
            /// </summary>
            [XmlProperty]
            public string ORDER_ID { get; set; }
            /// <summary>
            /// Дата и время резервации заказа.
            /// </summary>
            [XmlProperty]
            public DateTime? DATE_INSERTED { get; set; }
            /// <summary>
            /// Время регистрации заказа на сайте ЗдравСити.
            /// </summary>
            [XmlProperty]
            public DateTime? ORDER_DATE { get; set; }
            /// <summary>
            /// Время подтверждения привязки.
            /// </summary>
            [XmlProperty]
            public DateTime? DATE_BIND { get; set; }
            /// <summary>
            /// Токен покупателя.
            /// </summary>
            [XmlProperty]
            public string TOKEN_BUYER { get; set; }
            /// <summary>
            /// Документ продажи.
            /// </summary>
            [XmlProperty]
            public Guid ID_INVOICE_GLOBAL { get; set; }
            /// <summary>
            /// Время отмены заказа.
            /// </summary>
            [XmlProperty]
            public DateTime? CANCELLED_DATE { get; set; }
            /// <summary>
            /// Автор последней модификации записи.
            /// </summary>
            [XmlProperty]
            public Guid? MODIFIER { get; set; }
            /// <summary>
            /// Транспортный XML заказа.
            /// </summary>
            [XmlProperty]
            public string ORDER_XML { get; set; }
        }
        /// <summary>
        /// Row shape for basket lines; SendOrder pairs these with remote lines by XML_ID, then
        /// compares PRICE and QUANTITY.
        /// </summary>
        public class NortavelOrderItem
        {
            /// <summary>
            /// Уникальный идентификатор по ID_GLOBAL.
            /// </summary>
            [XmlProperty]
            public Guid ID_NORTAVEL_ORDER_ITEMS_GLOBAL { get; set; }
            /// <summary>
            /// Наименование товара.
            /// </summary>
            [XmlProperty]
            public string NAME { get; set; }
            /// <summary>
            /// ID товара в XML формате из ЗдравСити.
            /// </summary>
            [XmlProperty]
            public string XML_ID { get; set; }
            /// <summary>
            /// Цена отпуска в заказе.
            /// </summary>
            [XmlProperty]
            public decimal? PRICE { get; set; }
            /// <summary>
            /// Количество товара в заказе.
            /// </summary>
            [XmlProperty]
            public int QUANTITY { get; set; }
        }


        public NortavelBL.NortavelOrder GetOrder(Guid guid)
        {
            NortavelBL.NortavelOrder order;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // SingleOrDefault yields null when the procedure returns no row and throws when it
                // returns more than one.
                order = conn.Query<NortavelBL.NortavelOrder>("dbo.USP_GET_NORTAVEL_ORDERS", new { ID_NORTAVEL_ORDERS_GLOBAL = guid }, commandType: CommandType.StoredProcedure).SingleOrDefault();
            }

            return order;
        }


        public void Save(NortavelBL.NortavelOrder order)
        {
            // Strips spaces, parentheses and dashes, e.g. "+7 (912) 345-67-89" becomes
            // "+79123456789"; BUYER_PHONE must be non-null because Replace is called on it. The
            // cleaned value is also written back to the caller's object.
            order.BUYER_PHONE = order.BUYER_PHONE.Replace(" ", "").Replace("(", "").Replace(")", "").Replace("-", "");

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("USP_NORTAVEL_ORDER_SAVE", conn))
                {
                    // Timeout in seconds, i.e. ten minutes for this save.
                    cmd.CommandTimeout = 600;
                    cmd.CommandType = CommandType.StoredProcedure;
                    // InputOutput sends the current id and lets the procedure return a different
                    // one, for example for a new row.
                    SqlParameter param = cmd.Parameters.Add("@ID", SqlDbType.UniqueIdentifier); param.Direction = ParameterDirection.InputOutput;  param.Value = order.ID_NORTAVEL_ORDERS_GLOBAL;
                    // The whole order, not single columns, goes to the procedure as one XML text.
                    cmd.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = ObjectXmlSerializer.ToXml(order).InnerXml;
                    cmd.ExecuteNonQuery();
                    // Output values are readable only after ExecuteNonQuery completes; the
                    // caller's order then carries the id the database holds.
                    order.ID_NORTAVEL_ORDERS_GLOBAL = (Guid)param.Value;
                }
            }
        }

        public List<NortavelBL.NortavelOrder> GetUnsentOrders()
        {
            List<NortavelOrder> orders;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // ToList reads every row before the using block disposes the connection; no rows
                // gives an empty list, not null.
                orders = conn.Query<NortavelBL.NortavelOrder>("dbo.USP_GET_UNSENT_ORDERS", commandType: CommandType.StoredProcedure).ToList();
            }

            return orders;
        }
        public List<NortavelBL.NortavelOrderItem> GetOrderItems(Guid orderId)
        {
            List<NortavelOrderItem> orders;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                orders = conn.Query<NortavelBL.NortavelOrderItem>("dbo.USP_GET_ORDER_ITEMS", new { ID_NORTAVEL_ORDERS_GLOBAL = orderId }, commandType: CommandType.StoredProcedure).ToList();
            }

            return orders;
        }

        public List<NortavelBL.NortavelOrder> GetUnAckedOrders()
        {
            List<NortavelOrder> orders;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // Same pattern as GetUnsentOrders, but against USP_GET_UNBIND_ORDERS.
                orders = conn.Query<NortavelBL.NortavelOrder>("dbo.USP_GET_UNBIND_ORDERS", commandType: CommandType.StoredProcedure).ToList();
            }

            return orders;
        }

        public void UpdateOrderDetails(Guid rowId, int orderId, string buyerToken, string orderXml)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // The procedure runs inside Query and the returned sequence is discarded; the int
                // order id is sent as a string to fill ORDER_ID.
                var order = conn.Query<NortavelBL.NortavelOrderItem>("dbo.USP_ZDR_UPDATE_ORDER_ID",
                    new { ID_NORTAVEL_ORDERS_GLOBAL = rowId, ORDER_ID = orderId.ToString(), TOKEN_BUYER = buyerToken, ORDER_XML = orderXml }, commandType: CommandType.StoredProcedure);
            }
        }

        public void UpdateBindDate(Guid rowId)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // Runs the procedure only for its side effect; the result is not used.
                var order = conn.Query<NortavelBL.NortavelOrderItem>("dbo.USP_ZDR_UPDATE_BIND_DATE",
                    new { ID_NORTAVEL_ORDERS_GLOBAL = rowId }, commandType: CommandType.StoredProcedure);
            }
        }

        public void SaveItems(Guid guid, List<NortavelBL.NortavelOrderItem> lItems)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // The whole list goes in one call, serialized with "item" as each element's name,
                // together with the owning order id.
                var order = conn.Query<NortavelBL.NortavelOrderItem>("dbo.USP_ZDR_ORDER_ITEMS_SAVE",
                    new { ID_NORTAVEL_ORDERS_GLOBAL = guid, XMLData = ObjectXmlSerializer.ToXml(lItems, "item").InnerXml}, commandType: CommandType.StoredProcedure);
            }
        }

        public bool CanCancel(Guid guid)
        {
            bool canCancel;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // True only when the procedure returns exactly 1; no row gives the default 0 and
                // so false.
                canCancel = conn.QuerySingleOrDefault<int>("dbo.USP_ZDR_CAN_CANCEL_ORDER",
                    new { ID_NORTAVEL_ORDERS_GLOBAL = guid }, commandType: CommandType.StoredProcedure) == 1;
            }

            return canCancel;
        }

        public void UpdateCancelDate(Guid guid)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // Untyped Query is used only to run the procedure; nothing is read back.
                conn.Query("dbo.USP_ZDR_UPDATE_CANCEL_DATE",
                    new { ID_NORTAVEL_ORDERS_GLOBAL = guid }, commandType: CommandType.StoredProcedure);
            }
        }



        public string OrderIdByCheque(Guid ID_CHEQUE_GLOBAL)
        {
            string orderId;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // Null when no row matches the cheque; AckOrderAfterCheque tests for that before
                // parsing.
                orderId = conn.QuerySingleOrDefault<string>("dbo.USP_ZDR_ORDER_ID_BY_CHEQUE",
                    new { ID_CHEQUE_GLOBAL = ID_CHEQUE_GLOBAL }, commandType: CommandType.StoredProcedure);
            }

            return orderId;
        }

        /// <summary>
        /// Вычисляет md5 хэш от строки
        /// </summary>
        public static string CreateMD5(string input)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // ASCII encoding turns each non-ASCII character into '?', so codes that differ
                // only in such characters hash the same.
                byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    // "X2" writes each byte as two uppercase hex digits, so the 16-byte digest
                    // becomes a 32-character string.
                    sb.Append(hashBytes[i].ToString("X2"));
                }
                return sb.ToString();
            }
        }



        /// <summary>
        /// Провреяет соответствует ли введенный код подтверждения
        /// </summary>
        public bool IsPasswordCorrect(string password, Guid orderId)
        {
            NortavelBL.NortavelOrder order = GetOrder(orderId);
            // Plain string equality is ordinal and case-sensitive, so SMS_CODE must hold the
            // uppercase hex digest that CreateMD5 produces.
            return order.SMS_CODE == CreateMD5(password);
        }

        public string ConnectionString { get; set; }

        public Guid? IdOrderGlobalByOrderId(string OrderId)
        {
            Guid? orderIdGlobal;
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.OpenConnection();

                // Null when no order has this remote id, which the nullable type lets through
                // instead of failing.
                orderIdGlobal = conn.QuerySingleOrDefault<Guid?>("dbo.USP_ZDR_ID_ORDERS_GLOBAL_BY_ORDER_ID",
                    new { ORDER_ID = OrderId }, commandType: CommandType.StoredProcedure);
            }

            return orderIdGlobal;
        } 

        /// <summary> Получить настройки документа из ЗСити. </summary>
        public void GetDocumentNortaVelSettings(long idDocument, long idTableData, out int reserveDays, out bool result, out bool depositChequeCreate)
        {
            using (SqlConnection conn = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand("USP_IS_DOCUMENT_NORTAVEL", conn) { CommandType = CommandType.StoredProcedure })
            {
                // Names are given without "@" here and with it on one output parameter; SqlClient
                // accepts both forms.
                cmd.Parameters.AddWithValue("ID_DOCUMENT", idDocument);
                cmd.Parameters.AddWithValue("ID_DOCUMENT_GLOBAL", DBNull.Value);
                cmd.Parameters.AddWithValue("ID_TABLE_DATA", idTableData);
                var spReserveDays = new SqlParameter("RESERVE_DAYS", SqlDbType.Int) { Direction = ParameterDirection.Output };
                var spResult = new SqlParameter("RESULT", SqlDbType.Bit) { Direction = ParameterDirection.Output };
                var spDepositeChequeCreate = new SqlParameter("@DEPOSITE_CHEQUE_CREATE", SqlDbType.Bit) { Direction = ParameterDirection.Output };
                cmd.Parameters.Add(spReserveDays);
                cmd.Parameters.Add(spResult);
                cmd.Parameters.Add(spDepositeChequeCreate);

                // The connection opens only after all parameters are in place and closes when the
                // using block ends.
                conn.Open();
                cmd.ExecuteNonQuery();
                // Output parameter values are only set once ExecuteNonQuery has returned.
                reserveDays = Utils.GetInt(spReserveDays.Value);
                depositChequeCreate = Utils.GetBool(spDepositeChequeCreate.Value);
                // A DBNull RESULT counts as false instead of being passed to Utils.GetBool.
                result = spResult.Value != DBNull.Value && Utils.GetBool(spResult.Value);
            }
        }

        /// <summary> Проверить, является ли документ документом из ЗСити. </summary>
        public bool IsDocumentFromNortaVel(long idDocument, long idTableData)
        {
            // These initial values are overwritten, because out parameters must be assigned by
            // GetDocumentNortaVelSettings.
            int reserveDays = 0;
            bool isFromNortaVel = false;
            bool isDepositCheck = false;
            // Only the RESULT flag is returned; reserve days and the deposit-cheque flag are read
            // and then discarded, and each call costs one database round trip.
            GetDocumentNortaVelSettings(idDocument, idTableData, out reserveDays, out isFromNortaVel, out isDepositCheck);
            return isFromNortaVel;
        }
    }
}
