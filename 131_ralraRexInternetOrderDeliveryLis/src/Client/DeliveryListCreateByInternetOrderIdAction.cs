/*
 * Starts a delivery list from a selected internet order, but only if the order row names a courier
 * service. The order's id goes to FrmDeliveryList.CreateDeliveryListByInternetOrderId, and the
 * form is never shown here. The action is enabled only for rows whose DOCUMENT_STATE is exactly
 * "PRINTED".
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrderDeliveryList.Client
{
    public class DeliveryListCreateByInternetOrderIdAction:IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idCourierService = Guid.Empty;

            // A missing column and a NULL value both leave the id empty, so either case ends in
            // the exception below.
            if (row.Table.Columns.Contains("ID_COURIER_SERVICE_GLOBAL"))
            {
                idCourierService = row.IsNull("ID_COURIER_SERVICE_GLOBAL") ? Guid.Empty : (Guid)row["ID_COURIER_SERVICE_GLOBAL"];
            }

            if (idCourierService == Guid.Empty)
            {
                // The message says the order has no courier service and the list cannot be
                // created.
                throw new Exception("В заказе не указана курьерская служба, создание сопроводительного листа курьера невозможно!");
            }

            Guid idInternetOrder = gridController.RowGuid(row);

            using (FrmDeliveryList frm=new FrmDeliveryList())
            {
                frm.CreateDeliveryListByInternetOrderId(idInternetOrder);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                // The direct cast throws if DOCUMENT_STATE is NULL, and the check is
                // case-sensitive, so "printed" disables the action.
                string documentState = (string)row["DOCUMENT_STATE"];
                return documentState == "PRINTED";
            }
            else
            {
                return false;
            }
        }
    }
}
