/*
 * Writes export settings under a given XML node by passing each one to Utils.AddNode. Most flags
 * add a node with value 1 only when set, so an unset flag leaves no node at all. Three group flags
 * always add a node holding 1 or 0. The scale result string is added only when it has text.
 */
using System.Xml;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.Client {
    public class XmlSettingsUtils {
        /// <summary>
        /// Nodes are added in the order of the checks below, so changing that order changes the
        /// order of the output.
        /// </summary>
        public static void WriteXml(XmlNode root, IExport1cSettings settings) {
            if (settings.CheckcashSessionEndDate) {
                Utils.AddNode(root, "EXPORT_CASH_SESSION_DATE_CLOSE", 1);
            }
            if (settings.CheckNds) {
                Utils.AddNode(root, "GROUP_NDS", 1);
            }
            if (settings.CheckQty) {
                Utils.AddNode(root, "UNLOAD_QUANTITY", 1);
            }
            if (settings.CheckSupplier) {
                Utils.AddNode(root, "GROUP_SUPPLIER", 1);
            }
            if (settings.CheckGroups) {
                Utils.AddNode(root, "LAYOUT_GROUPS", 1);
            }
            if (settings.CheckSessionMove) {
                Utils.AddNode(root, "CASH_SESSION_MOVE", 1);
            }
            if (settings.CheckPaymentType) {
                Utils.AddNode(root, "PAYMENT_TYPE", 1);
            }
            if (settings.CheckGtd) {
                Utils.AddNode(root, "GTD", 1);
            }
            if (settings.CheckPaymentTypeGroups) {
                Utils.AddNode(root, "PAYMENT_TYPE_GROUPS", 1);
            }
            if (settings.CheckOffBalanceGroups) {
                Utils.AddNode(root, "OFF_BALANCE_GROUPS", 1);
            }
            if (settings.CheckCodeNameUnitGroups) {
                Utils.AddNode(root, "CODE_NAME_UNIT_GROUPS", 1);
            }
            // Unlike the other flags, this node name is the property name itself rather than an
            // uppercase key.
            if (settings.CheckDos) {
                Utils.AddNode(root, "CheckDos", 1);
            }
            // CheckStoreGroup set to false still adds STORE_GROUP with value 0 rather than leaving
            // the node out.
            Utils.AddNode(root, "STORE_GROUP", settings.CheckStoreGroup ? 1 : 0);
            Utils.AddNode(root, "INVOICE_NUMBER_GROUPS", settings.CheckInvoiceNumberGroups ? 1 : 0);
            Utils.AddNode(root, "CHEQUE_GROUP", settings.CheckChequeGroup ? 1 : 0);
            if (!string.IsNullOrEmpty(settings.ScaleResult)) {
                Utils.AddNode(root, "SCALE_RESULT", settings.ScaleResult);
            }
        }
    }
}
