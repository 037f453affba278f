/*
 * Runs the discount calculation for a cheque. ToXml turns the CHEQUEINFO into one XML string, and
 * Calculate passes it with applyPrice to the procedure through MultiServerBL.RunSqlCommand for the
 * server type chosen at construction. Calculate then builds a new CHEQUEINFO from the returned
 * tables. The header and the card, policy and program collections come from the input cheque,
 * while the items and the per-lot discounts come only from the procedure's output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Discount2.Server
{
    /// <summary>
    /// Расчёт скидок чека в БД (процедура DISCOUNT2_CALC_CHEQUE) на сервере или на кассе.
    /// </summary>
    public class DISCOUNT2_BL
    {
        /// <summary>
        /// Fixed for the instance and passed to every RunSqlCommand call.
        /// </summary>
        private readonly ServerType _serverType;

        public DISCOUNT2_BL(ServerType serverType)
        {
            _serverType = serverType;
        }

        /// <summary>
        /// Считает скидки по позициям ci с предъявленными картами, полисами и программами. Возвращает
        /// чек с позициями после расчёта (SUM_WITH_DISCOUNT - сумма позиции со скидками), в
        /// discountValueInfoList - скидки по партиям. applyPrice: скидки, меняющие цену, входят в
        /// сумму позиции.
        /// </summary>
        public CHEQUEINFO Calculate(CHEQUEINFO ci, bool applyPrice, out List<DISCOUNT_VALUE_INFO> discountValueInfoList)
        {
            // The command is created without a connection and handed by ref to
            // MultiServerBL.RunSqlCommand together with _serverType.
            var command = new SqlCommand("DISCOUNT2_CALC_CHEQUE") { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText) { Value = ToXml(ci) });
            command.Parameters.Add(new SqlParameter("@APPLY_PRICE", SqlDbType.Bit) { Value = applyPrice });

            // Only the header fields and the three discount collections are taken from ci. Items
            // are not copied and are filled only from the first result table, so an item the
            // procedure does not return is absent from the result.
            var result = new CHEQUEINFO
            {
                ID_CHEQUE_GLOBAL = ci.ID_CHEQUE_GLOBAL,
                ID_CASH_REGISTER = ci.ID_CASH_REGISTER,
                CHEQUE_DATE = ci.CHEQUE_DATE,
                ID_DOCUMENT_BASE_GLOBAL = ci.ID_DOCUMENT_BASE_GLOBAL,
                ID_TABLE_DATA_DOCUMENT_BASE = ci.ID_TABLE_DATA_DOCUMENT_BASE,
                Discount_card_items = ci.Discount_card_items,
                Discount_insurance_policy_items = ci.Discount_insurance_policy_items,
                Discount_program_items = ci.Discount_program_items
            };
            // Created before the call, so callers get an empty list rather than null when there is
            // no second table.
            discountValueInfoList = new List<DISCOUNT_VALUE_INFO>();

            // The procedure returns the items after the calculation, then the discounts by lot.
            using (var ds = MultiServerBL.RunSqlCommand(ref command, _serverType))
            {
                // Missing tables are tolerated. With no first table, result.Items stays as
                // constructed, and with no second table the discount list stays empty.
                if (ds.Tables.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // All five columns here must be non-NULL, because the Guid cast,
                        // Convert.ToDecimal and Convert.ToBoolean throw on DBNull. Example: a row
                        // with QTY 2, PRICE 100 and SUM_WITH_DISCOUNT 180 becomes an item whose
                        // sum is 20 below QTY times PRICE.
                        result.Items.Add(new CHEQUEINFO_ITEM
                        {
                            ID_LOT_GLOBAL = (Guid)row["ID_LOT_GLOBAL"],
                            QTY = Convert.ToDecimal(row["QTY"]),
                            PRICE = Convert.ToDecimal(row["PRICE"]),
                            KEEP_CLIENT_PRICE = Convert.ToBoolean(row["KEEP_CLIENT_PRICE"]),
                            SUM_WITH_DISCOUNT = Convert.ToDecimal(row["SUM_WITH_DISCOUNT"])
                        });
                    }
                }
                if (ds.Tables.Count > 1)
                {
                    foreach (DataRow row in ds.Tables[1].Rows)
                    {
                        // The text columns use "as string", so NULL becomes null. A NULL
                        // INFO_ON_ITEM becomes 0, and a NULL DISABLE_PRINT_DISCOUNT_TEXT becomes
                        // false because && stops before the conversion. The Guid casts and VALUE
                        // still require non-NULL values.
                        discountValueInfoList.Add(new DISCOUNT_VALUE_INFO
                        {
                            ID_DISCOUNT2_GLOBAL = (Guid)row["ID_DISCOUNT2_GLOBAL"],
                            ID_LOT_GLOBAL = (Guid)row["ID_LOT_GLOBAL"],
                            DISCOUNT2_NAME = row["DISCOUNT2_NAME"] as string,
                            TYPE = row["TYPE"] as string,
                            BARCODE = row["BARCODE"] as string,
                            VALUE = Convert.ToDecimal(row["VALUE"]),
                            INFO_CASHIER = row["INFO_CASHIER"] as string,
                            INFO_CHEQUE = row["INFO_CHEQUE"] as string,
                            INFO_ON_ITEM = row["INFO_ON_ITEM"] == DBNull.Value ? 0 : Convert.ToInt32(row["INFO_ON_ITEM"]),
                            DISABLE_PRINT_DISCOUNT_TEXT = row["DISABLE_PRINT_DISCOUNT_TEXT"] != DBNull.Value && Convert.ToBoolean(row["DISABLE_PRINT_DISCOUNT_TEXT"])
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Чек для процедуры расчёта: заголовок, позиции, карты, полисы, программы.
        /// </summary>
        private static string ToXml(CHEQUEINFO ci)
        {
            // Every section is written even when it is empty, so a cheque with no policies still
            // sends an empty POLICIES node. Items and the three discount collections must not be
            // null, since each foreach would throw.
            var document = new XmlDocument();
            XmlNode root = document.AddNode("XML");
            root.AddNode("ID_CHEQUE_GLOBAL", ci.ID_CHEQUE_GLOBAL);
            root.AddNode("ID_CASH_REGISTER", ci.ID_CASH_REGISTER);
            root.AddNode("CHEQUE_DATE", ci.CHEQUE_DATE);
            root.AddNode("ID_DOCUMENT_BASE_GLOBAL", ci.ID_DOCUMENT_BASE_GLOBAL);
            root.AddNode("ID_TABLE_DATA_DOCUMENT_BASE", ci.ID_TABLE_DATA_DOCUMENT_BASE);

            XmlNode items = root.AddNode("ITEMS");
            // Each item sends QTY, PRICE and KEEP_CLIENT_PRICE but not SUM_WITH_DISCOUNT, which
            // Calculate reads back from the procedure instead.
            foreach (var item in ci.Items)
            {
                XmlNode node = items.AddNode("ITEM");
                node.AddNode("ID_LOT_GLOBAL", item.ID_LOT_GLOBAL);
                node.AddNode("QTY", item.QTY);
                node.AddNode("PRICE", item.PRICE);
                node.AddNode("KEEP_CLIENT_PRICE", item.KEEP_CLIENT_PRICE);
            }

            XmlNode cards = root.AddNode("CARDS");
            foreach (var card in ci.Discount_card_items)
            {
                XmlNode node = cards.AddNode("CARD");
                node.AddNode("ID_DISCOUNT2_CARD_GLOBAL", card.ID_DISCOUNT2_CARD_GLOBAL);
                node.AddNode("BARCODE", card.BARCODE);
                node.AddNode("SPECIAL_DISCOUNT", card.SPECIAL_DISCOUNT);
            }

            XmlNode policies = root.AddNode("POLICIES");
            foreach (var policy in ci.Discount_insurance_policy_items)
            {
                XmlNode node = policies.AddNode("POLICY");
                node.AddNode("ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL", policy.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL);
                node.AddNode("NUMBER", policy.NUMBER);
            }

            XmlNode programs = root.AddNode("PROGRAMS");
            foreach (var program in ci.Discount_program_items)
            {
                XmlNode node = programs.AddNode("PROGRAM");
                node.AddNode("ID_DISCOUNT2_PROGRAM_GLOBAL", program.ID_DISCOUNT2_PROGRAM_GLOBAL);
                node.AddNode("BARCODE_ENTERED", program.BARCODE_ENTERED);
            }
            return document.InnerXml;
        }
    }
}
