/*
 * Links outgoing invoices to a picking robot. RobotPickItem resolves the lines' lots to
 * mnemocodes, logs the request and starts an asynchronous pick order. Later,
 * RobotPickInvoiceOutItems reads what was actually picked, ItemsToCorrect turns that into
 * correction quantities, and CorrectInvoiceOut subtracts them from the invoice and saves it.
 * ClearUnloadItems sends lines with the requester number so the robot manager can clear its
 * records and queued requests. The order counter is held by InvoiceOutRobotController and shared
 * across calls.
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
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Rowa;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.InvoiceOut.RobotBl
{
    public class InvoiceOutRobotBl
    {
        private static readonly RowaDeviceBL RowaDeviceBl = new RowaDeviceBL();
        /// <summary>
        /// CommandTimeout is in seconds, so the pick query may run up to ten minutes.
        /// </summary>
        private static Int32 COMMAND_TIMEOUT = 600;

        /// <summary>
        /// Робот запрашивает лоты определенной накладной расхода.
        /// </summary>
        /// <param name="invoiceOut">Расходная накладная.</param>
        /// <returns>Лоты расходной накладной.</returns>
        public static List<INVOICE_OUT_ITEM> RobotPickInvoiceOutItems(INVOICE_OUT invoiceOut)
        {
            SqlCommand cmd = new SqlCommand("USP_ROBOT_PICK_INVOICE_OUT_ITEMS");
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier)).Value = invoiceOut.ID_INVOICE_OUT_GLOBAL;
            cmd.CommandTimeout = COMMAND_TIMEOUT;
            DataSet ds = MultiServerBL.RunSqlCommand(ref cmd, ServerType.ITCServer);

            List<INVOICE_OUT_ITEM> retVal = new List<INVOICE_OUT_ITEM>();
            if (ds.Tables.Count > 0)
            {
                INVOICE_OUT_ITEM item;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    item = new INVOICE_OUT_ITEM();

                    item.ID_LOT_GLOBAL = (Guid)dr["ID_LOT_GLOBAL"];
                    item.QUANTITY = Convert.ToDecimal(dr["QUANTITY"]);
                    item.ID_STORE = Convert.ToInt32(dr["ID_STORE"]);

                    retVal.Add(item);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Запрос роботу на выгрузку позиций расходной накладной.
        /// </summary>
        /// <param name="items">Позиции расходной накладной.</param>
        /// <param name="invoiceOut">Расходная накладная.</param>
        public static void RobotPickItem(List<INVOICE_OUT_ITEM> items, INVOICE_OUT invoiceOut)
        {
            List<ILot> lots = RobotPickDocumentItems(items);

            var documentId = invoiceOut.ID_INVOICE_OUT_GLOBAL;
            List<ILot> result = new List<ILot>();

            var msg = new System.Text.StringBuilder();
            msg.Append(String.Format("Запрос на выгрузку. Расходная накладная [{0}]", invoiceOut.ID_INVOICE_OUT));
            lots.ForEach(item => msg.AppendFormat("\r\n\t[{0}] - [{1}]шт.", item.GoodsName, item.Quantity));
            Logger.Info(msg.ToString());

            var orderNumber = InvoiceOutRobotController.OrderNumber;
            // The pick runs asynchronously, and Callback ends it.
            RobotManager.Instance.BeginPickOrder(ref orderNumber, ref lots, ref result, ref documentId, Callback);
            InvoiceOutRobotController.OrderNumber++;
        }

        /// <summary>
        /// Completes the asynchronous pick started in RobotPickItem.
        /// </summary>
        static void Callback(IAsyncResult ar)
        {
            RobotManager.Instance.EndPickOrderAll(ar);
        }

        /// <summary>
        /// Определяет мнемокоды для лотов находящихся в базе.
        /// </summary>
        /// <param name="invoiceOutItems">Позиции расходной накладной.</param>
        /// <returns>Лоты с мнемокодами.</returns>
        static List<ILot> RobotPickDocumentItems(IEnumerable<INVOICE_OUT_ITEM> invoiceOutItems)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            XmlNode items = Utils.AddNode(root, "ITEMS");

            XmlNode item;
            foreach (var i in invoiceOutItems)
            {
                item = Utils.AddNode(items, "ITEM");
                i.ToXml(doc, item, SecurityContextEx.Context.User.Id_user_global);
            }

            return RowaDeviceBL.GetMnemocodeByIdLot(doc);
        }

        /// <summary>
        /// Позиции расходной накладной, выгруженные роботом, для корректировки.
        /// </summary>
        /// <param name="invoiceOut">Расходная накладная.</param>
        /// <returns>Позиции корректировки.</returns>
        public static List<INVOICE_OUT_ITEM> ItemsToCorrect(INVOICE_OUT invoiceOut)
        {
            List<INVOICE_OUT_ITEM> list = RobotPickInvoiceOutItems(invoiceOut);
            List<INVOICE_OUT_ITEM> itemsToCorrect = new List<INVOICE_OUT_ITEM>();
            if (list != null && list.Count > 0)
            {
                invoiceOut.Items.ForEach(item =>
                {
                    INVOICE_OUT_ITEM pickedItem = list.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                    if (pickedItem != null && RobotManager.Instance.IsStockRobot(pickedItem.ID_STORE))
                    {
                        INVOICE_OUT_ITEM correctItem = new INVOICE_OUT_ITEM();
                        correctItem.ID_LOT_GLOBAL = item.ID_LOT_GLOBAL;
                        if (pickedItem.QUANTITY < item.QUANTITY)
                        {
                            correctItem.QUANTITY = pickedItem.QUANTITY;
                        }
                        else
                        {
                            correctItem.QUANTITY = item.QUANTITY;
                        }
                        itemsToCorrect.Add(correctItem);
                    }
                });
            }

            return itemsToCorrect;
        }

        /// <summary>
        /// Корректировать расходную накладную по выгруженным позициям.
        /// </summary>
        /// <param name="invoiceOut">Расходная накладная.</param>
        /// <param name="items">Позиции корректировки.</param>
        public static void CorrectInvoiceOut(INVOICE_OUT invoiceOut, List<INVOICE_OUT_ITEM> items)
        {
            INVOICE_OUT_ITEM editItem;
            // The loop walks backwards so that removing a line does not shift the indices still to
            // be visited.
            for (int index = invoiceOut.Items.Count - 1; index >= 0; index--) 
            {
                INVOICE_OUT_ITEM item = invoiceOut.Items[index];
                editItem = items.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                if (editItem != null)
                {
                    if (editItem.QUANTITY == item.QUANTITY)
                    {
                        invoiceOut.Items.Remove(item);
                    }
                    else
                    {
                        item.QUANTITY = item.QUANTITY - editItem.QUANTITY;
                    }
                }
            }

            if (invoiceOut.Items.Count != 0)
            {
                INVOICE_OUT_BL bl = new INVOICE_OUT_BL();
                bl.Save(invoiceOut, null, ECreateDocReserve.Create);
                DocumentReserve reserveBl = new DocumentReserve();
                reserveBl.ActualCurrentReserve(invoiceOut);
            }
            else
            {
                MessageBox.Show("Невозможно откорректировать документ, когда ничего не было выгружено.");
            }
        }

        /// <summary>
        /// Корректировать учет робота по расходной накладной, а так же товары из очереди запросов на указанную позицию.
        /// </summary>
        /// <param name="items">Позиции корректировки и отклоняемые из выгрузки.</param>
        /// <param name="invoiceOut">Расходная накладная.</param>
        public static void ClearUnloadItems(List<INVOICE_OUT_ITEM> items, INVOICE_OUT invoiceOut)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            XmlNode _items = Utils.AddNode(root, "ITEMS");

            XmlNode item;
            foreach (var i in items)
            {
                item = Utils.AddNode(_items, "ITEM");
                i.ToXml(doc, item, SecurityContextEx.Context.User.Id_user_global);
                Utils.AddNode(item, "ID_CASH_REGISTER", (long) RobotManager.Instance.RequesterNumber);
            }

            RobotManager.Instance.ClearUnloadItems(doc, invoiceOut.ID_INVOICE_OUT_GLOBAL);
        }
        

    }

}
