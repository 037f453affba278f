/*
 * Finds duplicate positions for a revaluation act in two separate ways that share no state. One
 * scans the act's own item list in memory for another item with the same lot and KIZ. The other
 * builds an XML parameter from the request, act and lot IDs, runs a stored procedure with it and
 * turns the procedure's output bit into the result.
 */
using System;
using System.Data;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

using ralraRex.Interfaces;
using System.Data.SqlClient;
using System.Xml;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActRevaluation2.Client
{
    /// <summary>
    /// Вспомогательный класс
    /// </summary>
    public class ActRevaluationItemUtils
    {
        /// <summary>
        /// Проверка наличия дубликата в документе.
        /// </summary>
        /// <param name="obj">Документ</param>
        /// <param name="item">Позиция документа, которую необходимо проверить</param>
        /// <param name="duplicateItem">Позиция - дубликат</param>
        public static bool IsDuplicateItem(ACT_REVALUATION2 obj, ACT_REVALUATION2_ITEM item, out ACT_REVALUATION2_ITEM duplicateItem)
        {
            bool result = false;
            duplicateItem = null;

            foreach (ACT_REVALUATION2_ITEM i in obj.Items)
            {
                // The comparison is by reference, so the checked item is not matched against
                // itself, but a separate object with equal values still counts as a duplicate.
                if (i == item)
                    continue;

                // Both fields must match, so two items with the same lot but different KIZ values
                // are not duplicates.
                if ((i.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL) && (i.KIZ == item.KIZ))
                {
                    duplicateItem = i;
                    result = true;
                    // Only the first match in list order is returned through duplicateItem.
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Проверка на дубликат по заявке и партии
        /// </summary>
        /// <param name="ID_ACT_REVALUATION2_GLOBAL">ID текущего докумета</param>
        public static bool CheckDuplicateBaseRevaluationRequest(int ID_REVALUATION_REQUEST, Guid ID_ACT_REVALUATION2_GLOBAL, Guid ID_LOT_GLOBAL)
        {
            var xmlOut = new XmlDocument();
            //Корневой узел
            XmlNode xmlnodeParm = Utils.AddNode(xmlOut, "XML");

            //ID_REVALUATION_REQUEST
            Utils.AddNode(xmlnodeParm, "ID_REVALUATION_REQUEST", (long)ID_REVALUATION_REQUEST);

            //ID_ACT_REVALUATION2_GLOBAL
            Utils.AddNode(xmlnodeParm, "ID_ACT_REVALUATION2_GLOBAL").InnerText = ID_ACT_REVALUATION2_GLOBAL.ToString();

            //Lots
            XmlNode xmlnodeLots = Utils.AddNode(xmlnodeParm, "LOTS");

            Utils.AddNode(xmlnodeLots, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);


            // The whole XML tree is sent as its markup text in a single NText parameter.
            var xmlParam = new SqlParameter("@XMLPARAM", SqlDbType.NText) { Value = xmlOut.InnerXml };
            var resultParam = new SqlParameter("@RES", SqlDbType.Bit) { Direction = ParameterDirection.Output };

            CustomDataService.ExecStoredProc("DBO.USP_CHECK_DUPLICATE_BASE_REVALUATION_REQUEST", xmlParam, resultParam).AsNonQuery();

            // A NULL output value yields false, so the act counts as not duplicated when the
            // procedure sets no value.
            return !Convert.IsDBNull(resultParam.Value) && Convert.ToBoolean(resultParam.Value);
        }

    }
}
