using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Выдача товара чека роботом-складом на рабочем месте кассира: какие позиции чека
    /// выгружаются роботом, заявки робота по чеку и состояние выгрузки чека и позиций
    /// (по выгруженному количеству PICKED_QUANTITY).
    /// </summary>
    public class ArmRobotBL
    {
        private static int _orderNumber;

        private static bool IsRobotItem(CHEQUE_ITEM item)
        {
            return RobotManager.Instance.RobotsExists && RobotManager.Instance.IsStockRobot(item.ID_STORE);
        }

        /// <summary>
        /// Позиции чека из складов-роботов; onlyNotPicked — только те, что выгружены не полностью.
        /// </summary>
        public static List<CHEQUE_ITEM> GetItemsForUnloadByCheck(CHEQUE cheque, bool onlyNotPicked = true)
        {
            if (cheque == null)
                return new List<CHEQUE_ITEM>();
            return cheque.CHEQUE_ITEMS
                .Where(i => i.QUANTITY > 0 && IsRobotItem(i) && (!onlyNotPicked || (i.PICKED_QUANTITY ?? 0) < i.QUANTITY))
                .ToList();
        }

        /// <summary>
        /// Пересчитывает состояние выгрузки позиций и чека; readPicked — выгруженное количество
        /// перечитывается из БД (иначе берётся то, что уже записано в позициях).
        /// </summary>
        public static void RefreshUnloadState(CHEQUE cheque, bool readPicked = false)
        {
            if (cheque == null)
                return;
            foreach (CHEQUE_ITEM item in cheque.CHEQUE_ITEMS)
            {
                if (!IsRobotItem(item))
                {
                    item.UnloadState = UnloadState.NotRequired;
                    continue;
                }
                if (readPicked)
                    item.PICKED_QUANTITY = RobotManager.Instance.GetItemPickedQuantity(cheque.ID_CHEQUE_GLOBAL, item.ID_LOT_GLOBAL);
                item.UnloadState = ItemState(item);
            }

            List<CHEQUE_ITEM> robotItems = cheque.CHEQUE_ITEMS.Where(IsRobotItem).ToList();
            if (robotItems.Count == 0)
                cheque.UnloadState = UnloadState.NotRequired;
            else if (robotItems.All(i => i.UnloadState == UnloadState.Finished))
                cheque.UnloadState = UnloadState.Finished;
            else if (RobotManager.Instance.RobotHasOrders(cheque.ID_CHEQUE_GLOBAL))
                cheque.UnloadState = UnloadState.InProgress;
            else
                cheque.UnloadState = UnloadState.Required;
        }

        private static UnloadState ItemState(CHEQUE_ITEM item)
        {
            return (item.PICKED_QUANTITY ?? 0) >= item.QUANTITY ? UnloadState.Finished : UnloadState.NotPicked;
        }

        /// <summary>
        /// Записывает в позицию чека doc с партией idLotGlobal выгруженное количество (в БД не
        /// пишется); позиция выгружена, когда выгружено всё её количество itemQuantity.
        /// </summary>
        public static void UpdateItemUnloadState(CHEQUE doc, Guid idDocumentGlobal, decimal itemQuantity, decimal unloadedQuantity, Guid idGoodsGlobal)
        {
            if (doc == null || doc.ID_CHEQUE_GLOBAL != idDocumentGlobal)
                return;
            foreach (CHEQUE_ITEM item in doc.CHEQUE_ITEMS.Where(i => i.ID_LOT_GLOBAL == idGoodsGlobal))
            {
                item.PICKED_QUANTITY = unloadedQuantity;
                item.UnloadState = unloadedQuantity >= itemQuantity ? UnloadState.Finished : UnloadState.NotPicked;
            }
        }

        /// <summary>
        /// Проверяет позицию из склада-робота после изменения количества: количество не может
        /// стать меньше уже выгруженного.
        /// </summary>
        public static void VerifyUnloadState(CHEQUE_ITEM item)
        {
            if (item == null)
                return;
            decimal picked = item.PICKED_QUANTITY ?? 0;
            if (picked > item.QUANTITY)
                throw new Exception(string.Format("Из робота уже выгружено {0:0.###} шт. товара \"{1}\": количество не может быть меньше.", picked, item.GOODS_NAME));
            item.UnloadState = ItemState(item);
        }

        /// <summary>
        /// Можно ли печатать чек: выгрузка по чеку не идёт, а если не все позиции из склада-робота
        /// выгружены, кассир подтверждает печать.
        /// </summary>
        public static bool CheckUnloadStateBeforePrint(CHEQUE cheque)
        {
            if (cheque == null || DBUtils.IsOffline || !RobotManager.Instance.RobotsExists)
                return true;
            // Выгруженное количество — то, что записано в позициях (событием завершения выгрузки
            // или UpdateItemUnloadState): перечитывание из БД затёрло бы ещё не записанное.
            RefreshUnloadState(cheque);
            switch (cheque.UnloadState)
            {
                case UnloadState.NotRequired:
                case UnloadState.Finished:
                    return true;
                case UnloadState.InProgress:
                    UtilsArm.ShowMessageInformationOK("Дождитесь завершения выгрузки");
                    return false;
                default:
                    return UtilsArm.ShowMessageQuestionYesNo("Не все позиции чека выгружены из робота. Печатать чек?") == DialogResult.Yes;
            }
        }

        /// <summary>Заносит в БД заявку на выгрузку позиций items по чеку cheque.</summary>
        public static void AddPickOrder(List<CHEQUE_ITEM> items, CHEQUE cheque)
        {
            List<CHEQUE_ITEM> robotItems = RobotItems(items);
            if (cheque == null || robotItems.Count == 0)
                return;
            var cmd = new System.Data.SqlClient.SqlCommand("USP_ROBOT_ADD_ORDER") { CommandType = System.Data.CommandType.StoredProcedure };
            cmd.Parameters.Add("@ID_DOCUMENT_GLOBAL", System.Data.SqlDbType.UniqueIdentifier).Value = cheque.ID_CHEQUE_GLOBAL;
            cmd.Parameters.Add("@XMLDATA", System.Data.SqlDbType.NText).Value = ItemsXml(robotItems).InnerXml;
            ralraRex.CommonEx.MultiServerBL.RunSqlCommand(ref cmd);
        }

        /// <summary>Удаляет из БД заявку на выгрузку позиций items по чеку doc.</summary>
        public static void DelPickOrder(List<CHEQUE_ITEM> items, CHEQUE doc)
        {
            List<CHEQUE_ITEM> robotItems = RobotItems(items);
            if (doc == null || robotItems.Count == 0)
                return;
            RobotManager.Instance.ClearUnloadItems(ItemsXml(robotItems), doc.ID_CHEQUE_GLOBAL);
        }

        private static List<CHEQUE_ITEM> RobotItems(IEnumerable<CHEQUE_ITEM> items)
        {
            return items == null ? new List<CHEQUE_ITEM>() : items.Where(IsRobotItem).ToList();
        }

        private static XmlDocument ItemsXml(IEnumerable<CHEQUE_ITEM> items)
        {
            var document = new XmlDocument();
            XmlNode xmlItems = Utils.AddNode(Utils.AddNode(document, "XML"), "ITEMS");
            foreach (CHEQUE_ITEM item in items)
            {
                XmlNode node = Utils.AddNode(xmlItems, "ITEM");
                Utils.AddNode(node, "ID_LOT_GLOBAL", item.ID_LOT_GLOBAL);
                Utils.AddNode(node, "ID_STORE", item.ID_STORE);
                Utils.AddNode(node, "QUANTITY", item.QUANTITY);
            }
            return document;
        }

        /// <summary>
        /// Отправляет роботу заявку на выгрузку позиций list чека cheque (каждая — в количестве
        /// quantity, а если оно не задано — в невыгруженном количестве позиции). Ответ робота
        /// приходит событием StockRobotPickComplete; shiftR (выгрузка одной позиции) — без
        /// сообщения о завершении.
        /// </summary>
        public void RobotPickItem(List<CHEQUE_ITEM> list, CHEQUE cheque, decimal? quantity, bool shiftR, PaymentType paymentType)
        {
            if (cheque == null || list == null)
                return;
            List<ILot> lots = new List<ILot>();
            foreach (CHEQUE_ITEM item in RobotItems(list))
            {
                decimal lotQuantity = quantity ?? item.QUANTITY - (item.PICKED_QUANTITY ?? 0);
                if (lotQuantity <= 0)
                    continue;
                ILot lot = RobotManager.Instance.CreateRobotLot();
                lot.IdLotGlobal = item.ID_LOT_GLOBAL;
                lot.IdStore = item.ID_STORE;
                lot.IdGoods = item.ID_GOODS;
                lot.GoodsName = item.GOODS_NAME;
                lot.GoodsCode = (item.CODE ?? string.Empty).Trim();
                lot.BarCode = item.BARCODE ?? string.Empty;
                lot.InternalBarcode = item.INTERNAL_BARCODE ?? string.Empty;
                lot.Quantity = lotQuantity;
                string mnemocode = item.MOVEMENT_MNEMOCODE;
                lot.DocumentCode = !string.IsNullOrEmpty(mnemocode) && mnemocode.Length >= 8 ? mnemocode.Substring(mnemocode.Length - 8) : "00000000";
                lot.UseBatchAccounting = true;
                lots.Add(lot);
            }
            if (lots.Count == 0)
                return;

            ARMLogger.Info(string.Format("Запрос на выгрузку из робота по чеку [{0}], оплата {1}: {2}", cheque.ID_CHEQUE_GLOBAL, paymentType,
                string.Join("; ", lots.Select(l => string.Format("[{0}] - [{1}]шт.", l.GoodsName, l.Quantity)))));

            cheque.UnloadState = UnloadState.InProgress;
            List<ILot> picked = new List<ILot>();
            Guid idCheque = cheque.ID_CHEQUE_GLOBAL;
            bool showCompleteMessage = !shiftR;
            RobotManager.Instance.BeginPickOrder(++_orderNumber, ref lots, ref picked, ref idCheque, ref showCompleteMessage,
                ar => RobotManager.Instance.EndPickOrderAll(ar));
        }
    }
}
