/*
 * Handles robot-stock work for a write-off act in two flows. In the pick flow, document items are
 * serialized to XML and resolved into robot lots. Only lots from robot stores are kept, logged,
 * and sent as an asynchronous pick order, numbered from the shared static
 * ActDeductionRobotController.OrderNumber. In the correction flow, rows from
 * USP_ROBOT_PICK_ACT_DEDUCTION_ITEMS are compared with the act's items per lot to build correction
 * quantities. Those quantities are then subtracted from the act, and the act is saved with its
 * reserve refreshed only if any items remain.
 */
using System;
using System.Collections.Generic; 
using System.Data; 
using System.Data.SqlClient;
using ralraRex.ActDeduction.Client.NEW.BusinessObject; 
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using System.Linq; 
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Common.Interfaces;
using System.Text;
using ralraRex.StockRobot.Rowa;

namespace ralraRex.ActDeduction.Client.NEW.RobotBl
{
    /// <summary>
    /// Операции для роботов по акту списания.
    /// </summary>
    public class ActDeductionRobotBl
    {
        #region Методы с предактиком
        
        /// <summary>
        /// Выгрузка позиций.
        /// </summary>
        /// <param name="actDeduction">Объект акта списания.</param>
        public static List<ILot> RobotPickDocumentItems(ACT_DEDUCTION actDeduction)
        {
            // Same stored procedure as RobotPickActDeductionItems; here each row becomes a robot
            // lot instead of a document item.
            SqlCommand cmd = new SqlCommand("USP_ROBOT_PICK_ACT_DEDUCTION_ITEMS");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = actDeduction.ID_ACT_DEDUCTION_GLOBAL;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);            
            List<ralraRex.StockRobot.Common.Interfaces.ILot> itemsToPick = new List<ILot>();
            // If the procedure returns no tables, an empty list is returned rather than null.
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The robot manager builds each lot directly from the raw row, so the row's
                    // columns must match what CreateRobotLot reads.
                    itemsToPick.Add(ralraRex.StockRobot.RobotManager.Instance.CreateRobotLot(row));                                         
                }                
            }
            return itemsToPick;
        }

        /// <summary>
        /// Выгрузка из робота
        /// </summary>
        /// <param name="itemsToPick">Позиции на выгрузку.</param>
        /// <param name="actDeduction">Объект акта списания</param>
        public static void RobotPickItem(List<ACT_DEDUCTION_ITEM> itemsToPick,
            ACT_DEDUCTION actDeduction)
        {  
            // Items not stored in a robot are filtered out here, so the order may contain fewer
            // lots than itemsToPick, or none.
            List<ILot> items = GetRobotItems(itemsToPick);
            Guid id = actDeduction.ID_ACT_DEDUCTION_GLOBAL;                            
            List<ILot> notComplitedItems = new List<ILot>();
            StringBuilder msg = new StringBuilder();
            msg.Append("Запрос на выгрузку. Акт списания [")
                .Append(actDeduction.ID_ACT_DEDUCTION)
                .Append("]");
            // Each lot gets its own tab-indented line, for example "[Aspirin] - [3]шт.".
            items.ForEach(item => { msg.AppendFormat("\r\n\t[{0}] - [{1}]шт.", item.GoodsName, item.Quantity); });            
            Logger.Info(msg.ToString());
            // The order number comes from a static shared across calls; it is copied to a local
            // because BeginPickOrder takes it by ref.
            int number = ActDeductionRobotController.OrderNumber;
            // Starts the pick asynchronously; completion runs Callback, not this method, so
            // nothing after this line waits for the robot.
            RobotManager.Instance.BeginPickOrder(ref number, ref items, ref notComplitedItems, ref id, Callback);
            // Increments the static field itself, independent of whatever BeginPickOrder left in
            // the local copy.
            ActDeductionRobotController.OrderNumber++;
        }

        private static void Callback(IAsyncResult ar)
        {
            // Finishes the asynchronous pick started in RobotPickItem, using the IAsyncResult it
            // supplied.
            RobotManager.Instance.EndPickOrderAll(ar);
        }

        /// <summary>
        /// Полчучение списка лотов, с робота.
        /// </summary>
        /// <param name="itemsToPick">Лоты из акта списания.</param>
        /// <returns></returns>
        public static List<ILot> GetRobotItems(List<ACT_DEDUCTION_ITEM> itemsToPick)
        {
            List<ILot> items = new List<ILot>();
            IEnumerable<ILot> mnemocodeByLotIds = GetMnemocodeByIdLot(itemsToPick);
            foreach (ILot lot in mnemocodeByLotIds)
            {
                // Keeps only lots whose store is a robot store, according to RobotManager.
                if (RobotManager.Instance.IsStockRobot(lot.IdStore))
                {
                    items.Add(lot);
                }
            }
            return items;
        }

        /// <summary>
        /// Получение мнемокодов по id-шникам лотов.
        /// </summary>
        /// <param name="itemsToPick">Список позиций документа.</param>
        /// <returns></returns>        
        private static IEnumerable<ILot> GetMnemocodeByIdLot(IEnumerable<ACT_DEDUCTION_ITEM> itemsToPick)
        {
            XmlDocument Xml = new XmlDocument();
            // Builds an XML/ITEMS/ITEM tree with one ITEM node per document item.
            XmlNode rootNode = Xml.AddNode("XML");
            XmlNode itemsNode = rootNode.AddNode("ITEMS");
            foreach (ACT_DEDUCTION_ITEM o in itemsToPick)
            {
                XmlNode itemNode = itemsNode.AddNode("ITEM");
                // Each item writes its own fields into its ITEM node.
                o.ToXml(itemNode);
            }
            var xmlDoc = Xml;

            // The whole XML document is passed in one call, so lot resolution takes a single round
            // trip, not one per item.
            return RowaDeviceBL.GetMnemocodeByIdLot(xmlDoc);
        }
        
        /// <summary>
        /// Выгрузка позиций из акта списания.
        /// </summary>
        /// <returns>Список выгруженных позиций.</returns>
        public static List<ACT_DEDUCTION_ITEM> RobotPickActDeductionItems(ACT_DEDUCTION actDeduction)
        {          
            SqlCommand cmd = new SqlCommand("USP_ROBOT_PICK_ACT_DEDUCTION_ITEMS");           
            cmd.CommandType = CommandType.StoredProcedure;                        
            // Keyed by the act's global id, not its numeric ID_ACT_DEDUCTION.
            cmd.Parameters.Add("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier).Value = actDeduction.ID_ACT_DEDUCTION_GLOBAL;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd);            
            
            List<ACT_DEDUCTION_ITEM> itemsToPick = new List<ACT_DEDUCTION_ITEM>();
            ACT_DEDUCTION_ITEM facture;
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    facture = new ACT_DEDUCTION_ITEM();
                    // Direct casts and conversions mean a NULL in ID_LOT_GLOBAL, QUANTITY or
                    // ID_STORE throws here instead of being skipped.
                    facture.ID_LOT_GLOBAL = (Guid)row["ID_LOT_GLOBAL"];
                    facture.QUANTITY = System.Convert.ToDecimal(row["QUANTITY"]);
                    facture.ID_STORE = Convert.ToInt32(row["ID_STORE"]);
                    itemsToPick.Add(facture);
                }
            }          
            return itemsToPick;
        }
        #endregion

        #region Методы для корректировки несоответствия между документом и роботом
        
        /// <summary>
        /// Получение позиций для корректировки из системы и робота.
        /// </summary>
        /// <param name="actDeduction">Акт списания.</param>
        /// <returns>Позиции акта списания для корректировки.</returns>
        public static List<ACT_DEDUCTION_ITEM> ItemsToCorrect(ACT_DEDUCTION actDeduction)
        {
            // Robot-side quantities per lot as reported by the stored procedure.
            List<ACT_DEDUCTION_ITEM> itemsFromRobot = RobotPickActDeductionItems(actDeduction);
            List<ACT_DEDUCTION_ITEM> itemsToCorrect = new List<ACT_DEDUCTION_ITEM>();
            // When the robot reports nothing, the result is empty and CorrectMovement changes no
            // items.
            if (itemsFromRobot != null && itemsFromRobot.Count > 0)
            {
                actDeduction.Items.ForEach(item =>
                {
                    // Find returns the first row with the same lot global id, so later duplicate
                    // rows for a lot are ignored.
                    var matchedItem = itemsFromRobot.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                    // Document items with no robot row, or whose row is from a non-robot store,
                    // get no correction.
                    if (matchedItem != null && RobotManager.Instance.IsStockRobot(matchedItem.ID_STORE))
                    {
                        var correctingItem = new ACT_DEDUCTION_ITEM();
                        correctingItem.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                        // Takes the smaller of the two quantities. For example, document 5 and
                        // robot 3 give 3, while document 5 and robot 7 give 5.
                        if (matchedItem.QUANTITY < item.QUANTITY)
                        {
                            correctingItem.QUANTITY = matchedItem.QUANTITY;
                        }
                        else
                        {
                            correctingItem.QUANTITY = item.QUANTITY;
                        }
                        itemsToCorrect.Add(correctingItem);
                    }
                });
            }
            return itemsToCorrect;
        }

        /// <summary>
        /// Корректировка акта списания по списку позиций и его сохранение.
        /// </summary>
        /// <param name="actDeduction">Акт списания для корректировки.</param>
        /// <param name="items">Список позиций для корректировки.</param>
        public static void CorrectMovement(ACT_DEDUCTION actDeduction, List<ACT_DEDUCTION_ITEM> items)
        {            
            // Если не совпадает количество в документе и в списке, то из документа отнимаем количество из списка,
            // если совпадает, то удаляем позицию документа.
            for (int i = actDeduction.Items.Count - 1; i >= 0; i--)
            {
                // Walking backwards lets Remove drop the current item without shifting indexes
                // still to be visited.
                var item = actDeduction.Items[i];

                // Only the first correction entry for a lot is applied.
                var matchedItem = items.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                if (matchedItem != null)
                {
                    // An equal quantity removes the item. Otherwise the correction is subtracted,
                    // so document 5 minus correction 3 leaves 2. Corrections from ItemsToCorrect
                    // never exceed the document quantity.
                    if (matchedItem.QUANTITY == item.QUANTITY)
                    {
                        actDeduction.Items.Remove(item);
                    }
                    else
                    {
                        item.QUANTITY -= matchedItem.QUANTITY;
                    }
                }
            }

            // Counts items after removals; an act whose every item was fully corrected is not
            // saved.
            if (actDeduction.Items.Count != 0)
            {
                ralraRex.ActDeduction.Client.NEW.Server.ACT_DEDUCTION_BL bl =
                    new ralraRex.ActDeduction.Client.NEW.Server.ACT_DEDUCTION_BL();
                
                // Persists the reduced act first, then refreshes its reserve from the updated
                // items.
                bl.Save(actDeduction);
                  new DocumentReserve().ActualCurrentReserve(actDeduction);
            }
            else
            {
                // The act's items have already been removed in memory by the loop above, even
                // though nothing is saved on this path.
                System.Windows.Forms.MessageBox.Show(string.Format("Невозможно откорректировать документ, когда ничего не было выгружено."));
            }
        }
        #endregion
    }
}
