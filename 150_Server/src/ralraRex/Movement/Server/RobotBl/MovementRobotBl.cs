/*
 * Bridges movement documents and the stock robot. It reads from the database which lots of a
 * movement come from which stores, writes movement items into an XML/ITEMS/ITEM document so they
 * can be resolved into robot lots, and starts an asynchronous pick order whose completion is ended
 * in Callback. After a pick, ItemsToCorrect and CorrectMovement work as a pair: the first caps
 * each robot lot at the quantity on the movement, and the second subtracts those quantities from
 * the movement. LoadBarcodes separately fills caller-owned dictionaries that link barcodes and
 * goods in both directions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Client.Form;
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Events;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Rowa;

namespace ralraRex.Movement.Server.RobotBl
{
    public class MovementRobotBl
    {
        /// <summary>
        /// Always returns true once the pick request has been handed to the robot manager; the
        /// outcome arrives later through Callback and the manager's events, not through this return
        /// value. The lots are sent as RobotPickDocumentItems resolves them, without the
        /// robot-store filter that GetRobotItems applies.
        /// </summary>
        public static bool RobotPickItem(List<MOVEMENT_ITEM> items, MOVEMENT movement)
        {
            List<ILot> robotLotList = RobotPickDocumentItems(items);

            // The movement's global id is used as the order id, which ties the pick order to this
            // document.
            Guid idOrder = movement.ID_MOVEMENT_GLOBAL;
            List<ILot> failPickLotList = new List<ILot>();

            //Writing to log
            StringBuilder msg = new StringBuilder();
            msg.Append("Запрос на выгрузку. Перемещение [")
                .Append(movement.ID_MOVEMENT)
                .Append("]");
            robotLotList.ForEach(item =>
                                        {
                                            msg.AppendFormat("\r\n\t[{0}] - [{1}]шт.",
                                                             item.GoodsName,
                                                             item.Quantity);
                                        });
            Logger.Info(msg.ToString());
            // End of saving to log

            int orderNumber = MovementRobotController.OrderNumber;
            // Starts the pick asynchronously. The order number, both lot lists and the order id
            // are passed by reference, so the manager may change any of them; failPickLotList
            // starts empty.
            RobotManager.Instance.BeginPickOrder(ref orderNumber,
                                                 ref robotLotList,
                                                 ref failPickLotList,
                                                 ref idOrder,
                                                 Callback);
            orderNumber++;
            return true;
        }

        /// <summary>
        /// Passed to BeginPickOrder as its completion callback; it hands the IAsyncResult back to
        /// EndPickOrderAll so the asynchronous pick is finished.
        /// </summary>
        static void Callback(IAsyncResult ar)
        {
            RobotManager.Instance.EndPickOrderAll(ar);
        }

        /// <summary>
        /// Resolves the movement items into robot lots, then keeps only those whose IdStore the
        /// manager reports as a stock robot. Lots from ordinary stores are dropped, and an empty
        /// input gives an empty list.
        /// </summary>
        public static List<ILot> GetRobotItems(List<MOVEMENT_ITEM> movementItemsList)
        {
            List<ILot> robotItems = new List<ILot>();

            List<ILot> lotList = RobotPickDocumentItems(movementItemsList);

            foreach (ILot lot in lotList)
            {
                if (RobotManager.Instance.IsStockRobot(lot.IdStore))
                {
                    robotItems.Add(lot);
                }
            }

            return robotItems;
        }

        /// <summary>
        /// Writes every item under one ITEMS node and lets RowaDeviceBL resolve the whole batch in
        /// one call. An empty sequence still produces the XML and ITEMS nodes, with no ITEM
        /// children.
        /// </summary>
        private static List<ILot> RobotPickDocumentItems(IEnumerable<MOVEMENT_ITEM> movementItems)
        {
            //Формирование xml
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode xmlItems = Utils.AddNode(xmlRoot, "ITEMS", null);

            foreach (MOVEMENT_ITEM item in movementItems)
            {
                XmlNode xmlItem = Utils.AddNode(xmlItems, "ITEM", null);
                // Each item writes its own fields into its ITEM node, so MOVEMENT_ITEM.ToXml
                // defines the per-item shape.
                item.ToXml(xmlDocument, xmlItem);
            }

            //Получение мнемокодов
            List<ILot> robotLotList = RowaDeviceBL.GetMnemocodeByIdLot(xmlDocument);

            return robotLotList;
        }

        /// <summary>
        /// Asks the database, by the movement's global id, which lots are to be picked and from
        /// which store. Each row of the first result table becomes a MOVEMENT_ITEM carrying only
        /// lot, quantity and store. A result with no tables yields an empty list rather than null.
        /// </summary>
        public static List<MOVEMENT_ITEM> RobotPickMovementItems(MOVEMENT movement)
        {
            SqlCommand cmd = new SqlCommand("USP_ROBOT_PICK_MOVEMENT_ITEMS") {CommandType = CommandType.StoredProcedure};
            cmd.Parameters.Add("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = movement.ID_MOVEMENT_GLOBAL;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);

            List<MOVEMENT_ITEM> robotItems = new List<MOVEMENT_ITEM>();

            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    MOVEMENT_ITEM robotPickMovementItem = new MOVEMENT_ITEM
                                                              {
                                                                  ID_LOT_FROM = Convert.ToInt64(row["ID_LOT"]),
                                                                  QUANTITY = Convert.ToDecimal(row["QUANTITY"]),
                                                                  ID_STORE_FROM = Convert.ToInt32(row["ID_STORE"])
                                                              };
                    robotItems.Add(robotPickMovementItem);
                }
            }

            return robotItems;
        }

        /// <summary>
        /// Matches each movement item to the first robot row with the same source lot and, when
        /// that row's store is a stock robot, records the smaller of the two quantities: movement 5
        /// and robot 3 gives 3, while movement 2 and robot 4 gives 2. Items with no matching row or
        /// with a non-robot store are left out.
        /// </summary>
        public static List<MOVEMENT_ITEM> ItemsToCorrect(MOVEMENT movement)
        {
            List<MOVEMENT_ITEM> itemsUnloadedFromRobot = RobotPickMovementItems(movement);

            var itemsToCorrect = new List<MOVEMENT_ITEM>();

            if (itemsUnloadedFromRobot != null && itemsUnloadedFromRobot.Count > 0)
            {
                movement.Items.ForEach(item =>
                                           {
                                               MOVEMENT_ITEM robotItem = itemsUnloadedFromRobot.Find(fd => fd.ID_LOT_FROM == item.ID_LOT_FROM);

                                               if (robotItem != null)
                                               {
                                                   if (RobotManager.Instance.IsStockRobot(robotItem.ID_STORE_FROM))
                                                   {
                                                       var movementItem = new MOVEMENT_ITEM
                                                                              {
                                                                                  ID_LOT_FROM = item.ID_LOT_FROM,
                                                                                  QUANTITY = robotItem.QUANTITY < item.QUANTITY
                                                                                                 ? robotItem.QUANTITY
                                                                                                 : item.QUANTITY
                                                                              };
                                                       itemsToCorrect.Add(movementItem);
                                                   }
                                               }
                                           });
            }

            return itemsToCorrect;
        }

        /// <summary>
        /// Mutates movement.Items in place. An item whose lot appears in items with an equal
        /// quantity is removed; otherwise the listed quantity is subtracted, so 5 on the movement
        /// with 3 listed leaves 2. Returns false after showing a message when no items remain, and
        /// by then the removals have already been applied.
        /// </summary>
        public static bool CorrectMovement(MOVEMENT movement, List<MOVEMENT_ITEM> items)
        {
            #region Loop to remove movement items with zero quantity

            // Walks backwards so that removing the current item does not shift the indices still
            // to be visited.
            for (int i = movement.Items.Count - 1; i >= 0; i--)
            {
                MOVEMENT_ITEM item = movement.Items[i];
                // Only the first entry for a lot is used; lots absent from items are left
                // unchanged.
                MOVEMENT_ITEM findedItem = items.Find(fd => fd.ID_LOT_FROM == item.ID_LOT_FROM);

                if (findedItem != null)
                {
                    if (findedItem.QUANTITY == item.QUANTITY)
                    {
                        movement.Items.Remove(item);
                    }
                    else
                    {
                        item.QUANTITY -= findedItem.QUANTITY;
                    }
                }
            }

            if (movement.Items.Count == 0)
            {
                MessageBox.Show("Невозможно откорректировать документ, когда ничего не было выгружено.");
                return false;
            }

            #endregion Loop to remove movement items with zero quantity

            return true;
        }

        /// <summary>
        /// Builds the same XML/ITEMS/ITEM layout as RobotPickDocumentItems, adds the manager's
        /// RequesterNumber to every ITEM as ID_CASH_REGISTER, and passes the document to the
        /// manager together with the movement's global id.
        /// </summary>
        public static void ClearUnloadItems(List<MOVEMENT_ITEM> items, MOVEMENT movement)
        {
            //Формирование xml
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlRoot = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode xmlItems = Utils.AddNode(xmlRoot, "ITEMS", null);

            foreach (MOVEMENT_ITEM item in items)
            {
                XmlNode xmlItem = Utils.AddNode(xmlItems, "ITEM", null);
                item.ToXml(xmlDocument, xmlItem);
                Utils.AddNode(xmlItem, "ID_CASH_REGISTER", (long)RobotManager.Instance.RequesterNumber);
            }

            RobotManager.Instance.ClearUnloadItems(xmlDocument, movement.ID_MOVEMENT_GLOBAL);
        }

        /// <summary>
        /// Fills the two caller-supplied dictionaries with a many-to-many graph in which each
        /// barcode knows its goods and each goods item knows its barcodes. The dictionaries are not
        /// cleared first: entries already present are reused, so repeated calls add links to
        /// existing objects.
        /// </summary>
        public static void LoadBarcodes(Dictionary<string, LinkedBarcode> linkedBarcodeDict, Dictionary<long, LinkedGoods> linkedGoodsDict)
        {
            var dataService = new DataService_BL();

            using (var connection = new SqlConnection(dataService.ConnectionString))
            {
                using (var command = new SqlCommand("USP_MOVEMENT_GET_ITEMS_BARCODES", connection) { CommandType = CommandType.StoredProcedure })
                {
                    connection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Column ordinals are looked up once before the loop rather than by name
                        // for every row.
                        int idGoodsNameIndex = reader.GetOrdinal("ID_GOODS");
                        int codeIndex = reader.GetOrdinal("CODE");
                        int isEan13Index = reader.GetOrdinal("IS_EAN13");
                        while (reader.Read())
                        {
                            long idGoods = reader.GetInt64(idGoodsNameIndex);
                            // A NULL code becomes null; such a row has no barcode to link and
                            // is skipped.
                            string code = reader.IsDBNull(codeIndex)
                                              ? null
                                              : reader.GetString(codeIndex);
                            if (code == null)
                            {
                                continue;
                            }
                            bool isEan13 = reader.GetBoolean(isEan13Index);

                            LinkedBarcode barcode;
                            // A code seen before, in this call or an earlier one, reuses its
                            // LinkedBarcode, so the IS_EAN13 value from later rows for that code
                            // is not applied.
                            if (!linkedBarcodeDict.ContainsKey(code))
                            {
                                barcode = new LinkedBarcode(code, isEan13, new Dictionary<long, LinkedGoods>());
                                linkedBarcodeDict.Add(code, barcode);
                            }
                            else
                            {
                                barcode = linkedBarcodeDict[code];
                            }

                            LinkedGoods goods;
                            if (!linkedGoodsDict.ContainsKey(idGoods))
                            {
                                goods = new LinkedGoods(idGoods, new Dictionary<string, LinkedBarcode>());
                                linkedGoodsDict.Add(idGoods, goods);
                            }
                            else
                            {
                                goods = linkedGoodsDict[idGoods];
                            }

                            // Links are added on both sides so the graph can be walked from a
                            // barcode to its goods and from a goods item to its barcodes.
                            barcode.AddLink(goods);
                            goods.AddLink(barcode);
                        }
                    }
                }
            }
        }
    }
}
