/*
 * Handles a marking code (KIZ) scanned against the cheque item currently selected in the view. One
 * path changes the quantity tied to that code and the other removes the code from the item. Both
 * paths normalise the scan, resolve it through _scanningCache using the raw bytes, and find the
 * match in the item's Kiz list by GTIN_SGTIN. They report through the view's fly-out panel and
 * always end by clearing the search box. SetGoodsCount returns a three-state result, and
 * SetDisassemledKizCount keeps reopening the quantity dialog while that result is Default.
 */
namespace ralraRex.ARMCasherNew.Presenter
{
    #region Using directives
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO.Ports;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using KellermanSoftware.CompareNetObjects;

    using ralraRex.ARMCasher;
    using static ralraRex.ARMCasher.ArmSecurityManager;
    using ralraRex.ARMCasher.BusinessLogic;
    using ralraRex.ARMCasher.BusinessLogic.Events;
    using ralraRex.ARMCasher.BusinessObjects;
    using ralraRex.ARMCasher.Loyalty;
    using ralraRex.ARMCasherNew.View;
    using ralraRex.ARMCommon;
    using ralraRex.ARMBusinessLogic;
    using ralraRex.CommonEx;
    using ralraRex.Discount2.BusinessObjects;
    using ralraRex.Dictionary.BusinessObjects.CategoricalGroups;
    using ralraRex.InternetOrder;
    using ralraRex.Interfaces;
    using ralraRex.Kiz.Extensions;
    using ralraRex.Kiz.Extensions.Bases;
    using ralraRex.Kiz.Extensions.Markings;
    using ralraRex.Kiz.Extensions.Parsers;
    using ralraRex.Kiz.Extensions.Structures;
    using ralraRex.Kiz.Presentations.BasePresentations;
    using ralraRex.KKMWrapper;
    using ralraRex.Loyalty;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Extensions;
    using ralraRex.MetaData.Extensions.UI;
    using ralraRex.Reporting.Core;
    using ralraRex.StockRobot;
    using ralraRex.NortaVel.UI;

    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    #endregion
    
	public partial class MainPresenter : IDisposable
	{
		#region Filds

		private MainPresenter.RemovedKizData _removedKizData;
		protected Guid CategoricalGroupChequeItem = Guid.Empty;

		protected CATEGORICAL_GROUP_LINK CategoricalGroupLink = new CATEGORICAL_GROUP_LINK();

		/// <summary>
		/// Evaluated once when the presenter is constructed, so it keeps the setting's value from
		/// that moment.
		/// </summary>
		protected bool ShowCategoricalGroupInformation = DataHelper.CategoricalGroupSettings().POPUP_REMINDER;
		
	    private bool _isBlocking;

        private Thread _testOnlineStateThread;

	    /// <summary>
	    /// Необходимо проверять сканируемый ШК на наличие препаратов с флагом "Наличие в кассовом чеке необходимо для отпуска"
	    /// </summary>
        private bool? _lgotaNecessaryCheckBarcode;

		/// <summary>
		/// Сравнение объектов для выявления изменений в коллекциях
		/// </summary>
		private CompareLogic comparer;

        /// <summary>
        /// Необходимо показывать форму обработки рецепта для товара по льготе.
        /// </summary>
        public bool needToShowGoodsLgotaRecipe = false;

        /// <summary>
        /// Индекс строки товара для льготы в журнале чека
        /// </summary>
        private int _lgotaGoodsIndex;
		
		/// <summary>
		/// Набор данных для обрабоки скидок в чеке 
		/// </summary>
		private IDiscountPrepare discountPrepare;
		/// <summary>
		/// Множество для проверки, что чек был обработан функцией показа обязательного сообщения кассиру 
		/// </summary>
		private HashSet<string> cashierShowed;
		/// <summary>
		/// Обязательные сообщения для кассира по чеку
		/// </summary>
		private CHEQUE messagesForCheque;
		#endregion
		
        #region Protected methods

        /// <summary>
        /// Установить количество товара в КИЗ.
        /// </summary>
        /// <param name="filter">Сканируемый КИЗ</param>
        protected void SetDisassemledKizCount(string filter, byte[] bytes)
        {
            // Clears any earlier fly-out text so an old message is not left over from a previous
            // scan.
            this.View.PerformSafely(() => { this.View.SetFlyDescriptionText(string.Empty); });
            if (KizParser.IsKiz(filter))
            {
                // The scan is corrected and then resolved through the cache so it takes the same
                // form as the stored GTIN_SGTIN values it is compared with.
                filter = GTINUtilsEx.KizCorrect(Kz.UI, filter);
                filter = _scanningCache.ResolveKey(filter, bytes);
                var chequeItem = View.GetCurrentChequeItem();
                // Case-sensitive comparison; when no code in the current item matches, the user
                // gets a fly-out message and nothing changes.
                var kizItem = chequeItem.Kiz.AsParallel().FirstOrDefault(f => string.Compare(filter, f.GTIN_SGTIN, false) == 0);
                if (kizItem != null)
                {
                    this.View.PerformSafely(() => { this.View.HideFlyoutPanel(); });
                    DefaultBoolean setGoodsResult = DefaultBoolean.Default;

                    // Default means the entered quantity was larger than the code's REMAIN, so the
                    // dialog is shown again. True or False ends the loop.
                    while (setGoodsResult == DefaultBoolean.Default)
                    {
                        setGoodsResult = SetGoodsCount(kizItem, chequeItem);
                    }
                }
                else
                    this.View.PerformSafely(() => { this.View.SetFlyDescriptionText("В выбранной позиции чека отсутствует отсканированный КИЗ."); });
            }
            else
            {
                ShowWrongBarcodeMessage();
            }
            this.View.PerformSafely(() => { this.View.ClearSearch(); });
        }

        protected virtual DefaultBoolean SetGoodsCount(KizItem kizItem, CHEQUE_ITEM chequeItem)
        {
            // The dialog opens with the code's current quantity, and what is still left is passed
            // as remain. For example, REMAIN 10 and QUANTITY 4 open the dialog at 4 with remain 6.
            decimal newCount = kizItem.QUANTITY;
            decimal remain = kizItem.REMAIN - kizItem.QUANTITY;
            var showQuantity = ShowQuantityFormInternal(CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL, chequeItem.ID_LOT_GLOBAL, newCount, remain, chequeItem.GOODS_NAME, null, chequeItem.IS_WEIGHT, !chequeItem.ISPREPAYMENT, true, true, chequeItem.CourseDose);
            // When the dialog returns no value, the result is False and the item and code stay
            // unchanged.
            if (showQuantity.Item1.HasValue)
            {
                decimal newQuantity = showQuantity.Item1.Value;
                if (newQuantity != kizItem.QUANTITY)
                {
                    if (newQuantity <= kizItem.REMAIN)
                    {
                        // The item total drops the code's old share and adds the new one. For
                        // example, an item quantity of 7, a code quantity of 4 and a new value of
                        // 6 give 9.
                        var items = chequeItem.QUANTITY - kizItem.QUANTITY + newQuantity;
                        // The code's mark and quantity are updated only when the item-level count
                        // change succeeds; otherwise the code keeps its old quantity.
                        var guard = SetGoodsCount(chequeItem, items, showQuantity.Item2, false);
                        if (guard)
                        {
                            ChequeManager.RemoveKizMark(kizItem.BARCODE);
                            kizItem.QUANTITY = newQuantity;
                            return DefaultBoolean.True;
                        }
                        return DefaultBoolean.False;
                    }
                    // Returning Default after the message makes the caller's loop ask for the
                    // quantity again.
                    View.ShowMessage("Изменить количество разукомплектованного киз нельзя (количество разукомплектованного товара меньше добавляемого)", null, MessageBoxIcon.Hand);
                    return DefaultBoolean.Default;
                }
                // An unchanged quantity needs no update.
                return DefaultBoolean.False;
            }
            return DefaultBoolean.False;
        }

        protected void DeleteKiz(string filter, byte[] bytes)
        {
            this.View.PerformSafely(() => { this.View.SetFlyDescriptionText(String.Empty); });
            if (KizParser.IsKiz(filter))
            {
                filter = GTINUtilsEx.KizCorrect(Kz.UI, filter);
                filter = _scanningCache.ResolveKey(filter, bytes);
                CHEQUE_ITEM item = this.View.GetCurrentChequeItem();
                // Same case-sensitive lookup as in SetDisassemledKizCount.
                var scanningCode = item.Kiz.AsParallel().FirstOrDefault(f => string.Compare(filter, f.GTIN_SGTIN, false) == 0);
                if (scanningCode != null)
                {
                    this.View.PerformSafely(() => { View.SetFlyDescriptionText("Удаление отсканированного товара из чека..."); });
                    item.Kiz.Remove(scanningCode);
                    // Sums the quantities of the codes still on the item after removal. For
                    // example, codes with 1 and 2 units, minus the 1-unit code, leave 2 as the new
                    // item count.
                    var quantity = item.Kiz.Select(s => s.QUANTITY).Sum();
                    // A positive remainder keeps the line with a reduced count; zero removes the
                    // whole cheque line through DeleteChequeItem.
                    if (quantity > 0)
                    {
                        item.Kiz.Remove(scanningCode);
                        ChequeManager.RemoveKizMark(scanningCode.BARCODE);                        
                        ChequeItemEventArgs ev = new ChequeItemEventArgs(item);
                        ev.Quantity = quantity;
                        // The stock reservation for the new quantity, the count change and
                        // clearing the fly-out all run together through PerformSafely.
                        this.View.PerformSafely(() =>
                        {
                            stockDetailBl.Reserve(item.ID_LOT_GLOBAL, ev.Quantity.Value, item.Cheque.ID_CHEQUE_GLOBAL);
                            OnSetGoodsCount(this.View, ev);
                            View.SetFlyDescriptionText(String.Empty);
                        });
                    }
                    else
                    {
                        DeleteChequeItemEventArgs cev = new DeleteChequeItemEventArgs(item.ID_CHEQUE_ITEM_GLOBAL);
                        DeleteChequeItem(this.View, cev);
                        this.View.PerformSafely(() => { this.View.HideFlyoutPanel(); });
                    }
                }
                else
                {
                    this.View.PerformSafely(() => { this.View.SetFlyDescriptionText("В выбранной позиции чека отсутствует отсканированный КИЗ."); });
                }
            }
            else
            {
                ShowWrongBarcodeMessage();
            }
            // Reached on every path, including a wrong barcode or a missing code, so the search
            // box is always emptied.
            this.View.PerformSafely(() => { this.View.ClearSearch(); });
        }
        #endregion
    }
}
