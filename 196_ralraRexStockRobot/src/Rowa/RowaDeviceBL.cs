/*
 * Static helpers that sit between the robot's command flow and the regional database server. The
 * two validators reject a product command when its expiry date or barcode is missing. They set the
 * command's state and text, put it back on the shared command queue and return false so the caller
 * can stop. The database methods run a query or stored procedure through MultiServerBL on the
 * regional server, and where rows come back they turn each row of the first table into a lot with
 * RobotManager.Instance.CreateRobotLot. SavePickedOrders serializes a message, cuts out its WaWi
 * element and stores it with the lots as XML under a document id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.StockRobot.Client.StockRobotSetting;
using ralraRex.StockRobot.Client.StockRobotSetting.Robot;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Rowa.Commands;
using ralraRex.StockRobot.Rowa.Messages;
using ralraRex.StockRobot.Utils;

using ralraRex.CommonEx;


namespace ralraRex.StockRobot.Rowa
{
    public class RowaDeviceBL
    {
        #region Статическое

        private static readonly StockRobotSettingBL RobotSettingBl = new StockRobotSettingBL();

        #endregion

        /// <summary>
        /// Валидация описания товара.
        /// </summary>
        /// <param name="command">Команда товара.</param>
        /// <param name="date">Срок годности.</param>
        /// <param name="commands">очередь команд.</param>
        public static bool CheckNullDateCommand(ICommand command, DateTime? date, BlockingQueue<BaseCommand> commands)
        {
            // Only a null date is rejected; any value, even DateTime.MinValue, passes.
            if (!date.HasValue)
            {
                command.State = ICommandState.ArticleMayNotToBeInput;
                command.Text = @"Не указан срок годности в партии, загрузка невозможна.";

                // The rejected command goes back onto the shared queue carrying its new state and
                // text, so whoever reads the queue sees the reason, while the false return tells
                // the caller not to go on with this product.
                commands.Enqueue(command);
                return false;
            }

            return true;
        }

        /// <summary>
        ///  Проверка наличия ШК в документе отгрузки.
        /// </summary>
        /// <param name="command">Команда товара.</param>
        /// <param name="barcode">Штрихкод лекарственного препарата.</param>
        /// <param name="commands">очередь команд.</param>
        public static bool CheckNullBarcodeCommand(ICommand command, string barcode, BlockingQueue<BaseCommand> commands)
        {
            // Both null and the empty string count as missing; a whitespace-only barcode passes.
            if (string.IsNullOrEmpty(barcode))
            {
                command.State = ICommandState.ArticleMayNotToBeInput;
                command.Text = @"Не удалось найти товар с таким ШК в заданном документе.";

                commands.Enqueue(command);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет наличие документа для конкретного склада.
        /// </summary>
        /// <param name="idMovement">Идентификатор документа.</param>
        /// <param name="idStore">Идентификатор склада.</param>
        public static bool RobotCheckDocumentStore(long idMovement, int idStore)
        {
            string sql =
                "select ID_STORE_TO from [MOVEMENT] where ID_MOVEMENT = " + idMovement.ToString(CultureInfo.InvariantCulture) +
                " and ID_STORE_TO = " + idStore;
            var ds = MultiServerBL.Exec(sql, ServerType.Regional);

            // True only when at least one row comes back, meaning the movement exists and its
            // destination store equals idStore; no table also gives false.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Провести акт возврата.
        /// </summary>
        /// <param name="actReturn">Идентификатор документа.</param>
        public static void ActReturnProcess(Guid actReturn)
        {
            // The modifier id is a fixed value in the code, not taken from the caller.
            SqlCommand command = new SqlCommand("USP_ACT_R2B_PROC_NEW");
            command.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = actReturn;
            command.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = new Guid("82380829-C817-486F-801D-7373F2D688E2");
            command.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref command, ServerType.Regional);
        }

        /// <summary>
        /// Unlike the rest this is an instance method; it keeps, in input order, only the lots
        /// whose store RobotManager reports as a stock robot.
        /// </summary>
        public List<ILot> GetRobotItems(IEnumerable<ILot> lotList)
        {
            List<ILot> robotsLotList = new List<ILot>();
            foreach (Lot lot in lotList)
            {
                if (RobotManager.Instance.IsStockRobot(lot.IdStore))
                {
                    robotsLotList.Add(lot);
                }
            }
            return robotsLotList;
        }

        /// <summary>
        /// Сохранить перемещения собранных заказов в отдельную табличку для каждого из заказов.
        /// </summary>
        public static void SavePickedOrders(AMessage aMessage, IList<ILot> lots, Guid idDocument)
        {
            // Nothing is stored for a message without records.
            if (aMessage.Records.Count == 0) return;

            var stringMessage = RowaSerialization.Serialize(aMessage);

            // разбираем сообщение на составные части
            string[] separatingStrings = {"<WaWi>"};
            // Splitting on the opening tag with empty entries dropped turns a serialized text like
            // "<?xml ...?><WaWi>X</WaWi>" into "<?xml ...?>" and "X</WaWi>".
            string[] subStrings = stringMessage.Split(separatingStrings, StringSplitOptions.RemoveEmptyEntries);

            // Any other count of pieces ends the method without saving, for example a second
            // <WaWi>, or text starting directly with <WaWi>, which leaves one piece.
            if (subStrings.Length != 2) return;

            foreach (string subString in subStrings)
            {
                if (subString.Contains("</WaWi>"))
                {
                    var builder = new StringBuilder();
                    // In "X</WaWi>" the closing tag starts at index 1, so length is 7 + 1 = 8 and
                    // the substring is the whole piece; prefixing the opening tag gives
                    // "<WaWi>X</WaWi>", and any text after the closing tag is dropped.
                    int length = "</WaWi>".Length + subString.IndexOf("</WaWi>", StringComparison.Ordinal);
                    builder.Append("<WaWi>").Append(subString.Substring(0, length));
                    // stringMessage now holds only the rebuilt WaWi element, which is what the
                    // procedure receives instead of the full serialized message.
                    stringMessage = builder.ToString();
                }
            }
            // The lots travel as a separate XML text whose root name is ORDER.
            string xmlLots = ObjectXmlSerializer.ToXml(lots, "ORDER").InnerXml;

            SqlCommand sqlCommand = new SqlCommand("USP_ROBOT_SAVE_PICKED_ORDERS");
            sqlCommand.Parameters.Add(new SqlParameter("@XML", SqlDbType.NText)).Value = stringMessage;
            sqlCommand.Parameters.Add(new SqlParameter("@ORDERS", SqlDbType.NText)).Value = xmlLots;
            sqlCommand.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idDocument;
            sqlCommand.CommandType = CommandType.StoredProcedure;
            MultiServerBL.RunSqlCommand(ref sqlCommand, ServerType.Regional);
        }



        /// <summary>
        /// Sends the XML document's inner text to the stored procedure and builds one lot per row
        /// of the first result table; with no table the list is empty.
        /// </summary>
        public static List<ILot> GetMnemocodeByIdLot(XmlDocument document)
        {
            List<ILot> lots = new List<ILot>();

            SqlCommand command = new SqlCommand("USP_ROBOT_GET_MNEMOCODE_BY_ID_LOT");
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = document.InnerXml;
            DataSet ds = MultiServerBL.RunSqlCommand(ref command, ServerType.Regional);
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    lots.Add(RobotManager.Instance.CreateRobotLot(row));
                }
            }
            return lots;
        }

        /// <summary>
        /// Same pattern as GetMnemocodeByIdLot, keyed by the act's global id instead of an XML
        /// document.
        /// </summary>
        public static List<ILot> GetActReturnItemList(Guid idActReturnToContractorGlobal)
        {
            SqlCommand command = new SqlCommand("USP_ROBOT_PICK_ACT_RETURN_TO_CONTRACTOR_ITEMS");
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idActReturnToContractorGlobal;
            DataSet ds = MultiServerBL.RunSqlCommand(ref command, ServerType.Regional);

            List<ILot> lotList = new List<ILot>();
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    lotList.Add(RobotManager.Instance.CreateRobotLot(row));
                }
            }

            return lotList;
        }
    }
}
