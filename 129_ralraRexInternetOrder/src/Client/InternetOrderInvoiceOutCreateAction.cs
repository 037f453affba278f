/*
 * Creates and processes an outgoing invoice for a non-parent internet order in SAVE, WAIT or
 * WAIT_HUB state. It first compares the order's items with its request items and warns that the
 * order is only partly collected when they differ, but it goes on anyway. A SqlException is shown
 * in a message box, and the row is refreshed either way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Создать расход по заказу
    /// </summary>
    public class InternetOrderInvoiceOutCreateAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
            try
            {
                // A direct cast, so a value that is not a Guid throws InvalidCastException. That
                // exception is not caught by the SqlException handler below.
                Guid id = (Guid)row["ID_INTERNET_ORDER_GLOBAL"];
                INTERNET_ORDER order = BL.Load(id);
                List<INTERNET_ORDER_REQUEST_ITEM> requests = BL.GetInternetOrderRequestItems(id);

                // Only a warning. Invoice creation below still runs after the message is closed.
                if (!InternetOrderValidation.EqualsOrderAndRequest(order.Items, requests))
                {
                    MessageBox.Show("Заказ набран частично.");
                }

                BL.CreateAndProcInvoiceOut(gridController.RowGuid(row), null);
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Runs after both success and a caught SqlException, so the row always shows the
            // current server state.
            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return false;
            }

            string[] canProcStates = new[] { "SAVE", "WAIT", "WAIT_HUB" };

            var idInternetOrder = Utils.GetGuid(row["ID_INTERNET_ORDER_GLOBAL"]);
            var idInternetOrderParent = Utils.GetGuid(row["ID_INTERNET_ORDER_PARENT_GLOBAL"]);

            // The reverse of the prereserve, lock-release and reserve-clear actions: this one
            // requires an order that is not a parent.
            return !InternetOrderValidation.IsOrderParent(idInternetOrder, idInternetOrderParent)
                && canProcStates.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
