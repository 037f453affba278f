/*
 * Static helpers that tie return acts to the stock robot. They ask the robot server which lots it
 * picked, start pick orders from document items, shrink a document by what was unloaded, and clear
 * pending unload items. Item lists go to the robot side as XML, with an ITEMS node holding one
 * ITEM per line. ItemsToCorrect produces the quantities that CorrectActReturn subtracts from the
 * document. CorrectActReturn then saves the document again and refreshes its reserve.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Rowa;

namespace ralraRex.ActReturn.Server.RobotBl
{
    public class ActReturnRobotBl
    {
        /// <summary>
        /// Runs the pick procedure on the stock robot server by the document's global id and keeps
        /// only lot, quantity and store from each row; with no result table the list is empty.
        /// </summary>
        public static List<ActReturnToContractorItem> RobotPickReturnToContractorItems(ActReturnToContractor actReturn)
        {
            var cmd = new SqlCommand("USP_ROBOT_PICK_ACT_RETURN_TO_CONTRACTOR_ITEMS");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = actReturn.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL;

            var ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.StockRobotServer);
            var result = new List<ActReturnToContractorItem>();

            if (ds.Tables.Count > 0)
            {
                ActReturnToContractorItem item;
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    item = new ActReturnToContractorItem();
                    item.ID_LOT_GLOBAL = (Guid)dataRow["ID_LOT_GLOBAL"];
                    item.QUANTITY = Convert.ToDecimal(dataRow["QUANTITY"]);
                    item.ID_STORE = Convert.ToInt32(dataRow["ID_STORE"]);

                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Logs one line per robot lot and then starts an asynchronous pick order numbered from the
        /// shared ActReturnRobotController.OrderNumber. That counter is incremented afterwards, so
        /// the next order gets the next number; Callback finishes the order.
        /// </summary>
        public static void RobotPickItem(List<ActReturnToContractorItem> items, ActReturnToContractor actReturn)
        {
            var rowaLots = RobotPickDocumentItems(items);
            var docGuid = actReturn.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL;
            // Passed as the list of empty lots; nothing is added to it here.
            var emptyRowaLots = new List<ILot>();
            var msg = new StringBuilder();
            msg.Append("Запрос на выгрузку. Акт возврата [")
                .Append(actReturn.ID_ACT_RETURN_TO_CONTRACTOR)
                .Append("]");

            rowaLots.ForEach((item) => {
                msg.AppendFormat("\r\n\t[{0}] - [{1}]шт.", item.GoodsName, item.Quantity);
            });
            Logger.Info(msg.ToString());
            var orderNumber = ActReturnRobotController.OrderNumber;

            RobotManager.Instance.BeginPickOrder(
                            ref orderNumber,
                            ref rowaLots,
                            ref emptyRowaLots,
                            ref docGuid,
                            Callback);
            ActReturnRobotController.OrderNumber++;
        }

        /// <summary>
        /// Completion callback for BeginPickOrder; it ends the order through the same RobotManager
        /// instance.
        /// </summary>
        private static void Callback(IAsyncResult ar) { RobotManager.Instance.EndPickOrderAll(ar); }

        /// <summary>
        /// Serializes each item under XML/ITEMS/ITEM and lets RowaDeviceBL turn the lot ids into
        /// robot lots.
        /// </summary>
        private static List<ILot> RobotPickDocumentItems(IEnumerable<ActReturnToContractorItem> actReturnItems)
        {
            var xmlDoc = new XmlDocument();
            var nodeXml = xmlDoc.AddNode("XML");
            var nodeItems = nodeXml.AddNode("ITEMS");

            foreach (var item in actReturnItems)
            {
                var node = nodeItems.AddNode("ITEM");
                item.ToXml(xmlDoc, node);
            }

            var rowaLots = RowaDeviceBL.GetMnemocodeByIdLot(xmlDoc);
            return rowaLots;
        }

        /// <summary>
        /// For each document item whose lot the robot reports in a robot store, emits the smaller
        /// of the document and picked quantities. For example, document 5 with 3 picked gives 3,
        /// and document 2 with 4 picked gives 2. Lots not picked, or picked in another store, are
        /// left out.
        /// </summary>
        public static List<ActReturnToContractorItem> ItemsToCorrect(ActReturnToContractor actReturn)
        {
            var robotReturnItems = RobotPickReturnToContractorItems(actReturn);
            var itemsToCorrect = new List<ActReturnToContractorItem>();
            if (robotReturnItems != null && robotReturnItems.Count > 0)
            {
                var items = (actReturn.Items);
                items.ForEach(delegate(ActReturnToContractorItem item)
                {
                    // Find returns only the first robot row for a lot, so a lot spread over
                    // several rows is matched by that row alone.
                    var itemFind = robotReturnItems.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                    if (itemFind != null)
                    {
                        if (RobotManager.Instance.IsStockRobot(itemFind.ID_STORE))
                        {
                            var newItem = new ActReturnToContractorItem();
                            newItem.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                            if (itemFind.QUANTITY < item.QUANTITY)
                            {
                                newItem.QUANTITY = itemFind.QUANTITY;
                            }
                            else
                            {
                                newItem.QUANTITY = item.QUANTITY;
                            }

                            itemsToCorrect.Add(newItem);
                        }
                    }
                });
            }

            return itemsToCorrect;
        }

        public static void CorrectActReturn(ActReturnToContractor actReturn, List<ActReturnToContractorItem> items)
        {
            // Walks backwards so that removing a line does not shift lines still to visit; 5 minus
            // a corrected 3 leaves 2, while an equal quantity removes the line.
            for (var i = actReturn.Items.Count - 1; i >= 0; i--)
            {
                var item = actReturn.Items[i];
                var itemFind = items.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                if (itemFind != null)
                {
                    if (itemFind.QUANTITY == item.QUANTITY)
                    {
                        actReturn.Items.Remove(item);
                    }
                    else
                    {
                        item.QUANTITY -= itemFind.QUANTITY;
                    }
                }
            }

            // When lines remain, the reduced document is saved with the current user's logger
            // context and its reserve recalculated. When every line was removed, a message box is
            // shown and nothing is saved.
            if (actReturn.Items.Count != 0)
            {
                var bl = new ACT_RETURN_TO_CONTRACTOR_BL();
                var xmlContext = ActionLogger.GetXmlContext("ActReturnToContractor", SecurityContextEx.USER_GUID);

                bl.SaveDocument(actReturn, xmlContext);

                var reserve = new DocumentReserve();
                reserve.ActualCurrentReserve(actReturn);
            }
            else
            {
                MessageBox.Show("Невозможно откорректировать документ, когда ничего не было выгружено.");
                return;
            }
        }

        /// <summary>
        /// Tags each item with the requester number as ID_CASH_REGISTER before the list goes to
        /// RobotManager with the document's global id.
        /// </summary>
        public static void ClearUnloadItems(List<ActReturnToContractorItem> items, ActReturnToContractor actReturn)
        {
            var xmlDoc = new XmlDocument();
            var nodeXml = xmlDoc.AddNode("XML");
            var nodeItems = nodeXml.AddNode("ITEMS");

            foreach (var item in items)
            {
                var node = nodeItems.AddNode("ITEM");
                item.ToXml(xmlDoc, node);
                node.AddNode("ID_CASH_REGISTER", (long)RobotManager.Instance.RequesterNumber);
            }

            RobotManager.Instance.ClearUnloadItems(xmlDoc, actReturn.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL);
        }
    }
}
