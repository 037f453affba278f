/*
 * Declares the requests the cashier sale form raises for its presenter, and exposes form state to
 * it: the cheque grid's data and position, the search text, the scanner buffer, the chosen
 * promotion and the view mode. Cheque rows live in the grid's BindingSource. Reading them goes
 * through GetChequeSourceList. Moving the current row refreshes the CurrencyManager before setting
 * Position. InitializeRobot connects the form's robot indicator to the RobotManager singleton and
 * brings it in line with the current connection state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Controls;
using ralraRex.BusinessObjects;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Kiz.Presentations;
using ralraRex.Loyalty;
using ralraRex.MetaData;
using ralraRex.Reporting.Core;
using ralraRex.StockRobot;
using ralraRex.NortaVel.UI;
using Generic = System.Collections.Generic;

namespace ralraRex.ARMCasherNew
{
	public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
	{
        #region events AcquiringPrintReport
        public event EventHandler AcquiringPrintReport; 
        #endregion events AcquiringPrintReport
        public event TextFilterEventHandler ShowGoodsRemainsRequest;
		public event ChequeItemEventHandler BoxSplittingRequest;
		public event DigitalChequeEventHandler DigitalChequeRequest;
		public event EventHandler RefundRequest;
		public event EventHandler SelectDiscountRequest;
        public event DeleteChequeItemRequestEventHandler DeleteChequeItemRequest;
		public event EventHandler AuthenticateRequest;
		public event EventHandler CreateLgotaRecipeRequest;
		public event EventHandler ShowGoodsLgotaRecipeRequest;
		public event EventHandler ShowGoodsLgotaRecipeRequestIfNeeded;
		public event EventHandler ShowGoodsRetailRecipeRequest;
		public event ShowLotoRequestEventHandler AddCategoricalGroupRequest;
		public event EventHandler ActivateBonusCardRequest;
		public event ChequeItemEventHandler UnloadFromRobotRequest;
		public event EventHandler UnloadAllFromRobotRequest;
        public event LotSearchingEventHandler VoiceSearchRequest;
        public event BannerClickedEventHandler BannerClickedEvent;

        /// <summary>
        /// Shares the BannerClickedEventHandler delegate type with BannerClickedEvent, so one
        /// handler method can serve both events.
        /// </summary>
        public event BannerClickedEventHandler ChequeAddRequestEvent;
        public event EventHandler HideFlyoutPanelByClickCloseEvent;
        //Отмена выбранных отложенных заказов (для определения, какие позиции необходимо убрать с табло)
        public event EventHandler CancelOrdersRequest;

        /// <summary>
        /// Выбора акции из списка
        /// </summary>
        public event PromotionChequeItemSelectedEventHandler PromotionChequeItemSelectedEvent;

        public event EventHandler SecondMonitorDisplayGoodsEvent;
        /// <summary>
        /// Событие добавления удаления по рецепту в корзину
        /// </summary>
        public event EventHandler RetailRecipeSaledCancelEvent;

        public event ChequeItemEventHandler RetailRecipeConfirmEvent;

        // The requests the other pieces of this form raise (F-keys, menu and panel clicks); the
        // presenter handles them.
        public event LotSearchingEventHandler LotSearchingRequest;
        public event PrintChequeRequestEventHandler PrintChequeRequest;
        public event EraseChequeRequestEventHandler EraseChequeRequest;
        public event FaultyChequeListRequestEventHandler FaultyChequeListRequest;
        public event ShowDiscountCardsRequestEventHandler ShowDiscountCardsRequest;
        public event ShowLotoRequestEventHandler ShowLotoInformation;
        public event UncheckIsKizFlagEventHandler UncheckIsKizFlagRequest;
        public event RecipeRequestEventHandler RecipeRequest;
        public event TextFilterEventHandler ShowNetRestRequest;
        public event TextFilterEventHandler ShowCategoricalGroupsDictionaryRequest;
        public event ChequeItemEventHandler ShowDefectGoodsRequest;
        public event EventHandler ChequeListRequest;
        public event EventHandler RecipeListRequest;
        public event EventHandler PrintXReportRequest;
        public event EventHandler PrintZReportRequest;
        public event EventHandler CurrentCalculationReportRequest;
        public event EventHandler PrepaymentChequeRequest;
        public event EventHandler SelectPrepaymentChequeRequest;
        public event EventHandler CloseAcquiringDay;
        public event EventHandler CashInRequest;
        public event EventHandler CashOutRequest;
        public event EventHandler CashRecieveRequest;
        public event EventHandler AddPaymentsRequest;
        public event EventHandler OpenDrawerRequest;
        public event EventHandler ShowSyncFormRequest;
        public event EventHandler ClearChequeDiscountsRequest;
        public event EventHandler TestPinpadRequest;
        public event EventHandler ChangeChequeRequest;
        public event EventHandler PharmacistBonusRequest;
        public event EventHandler LsPointRequest;
        public event EventHandler ActiveDiscountsRequest;
        public event EventHandler ShowSalePlanRequest;
        public event EventHandler Discount2MarketActBonusesRequest;
        public event EventHandler Discount2MarketActClickEvent;

        /// <summary>
        /// Nothing here assigns this list, so it stays null until a caller sets it.
        /// </summary>
        public List<Promotion> PromotionList { get; set; }

        #region OnCancelOrders
	    /// <summary>
	    /// Copying the delegate to a local first means a handler that unsubscribes between the null
	    /// check and the call cannot cause a NullReferenceException. With no subscribers the method
	    /// does nothing.
	    /// </summary>
	    protected void OnCancelOrders()
	    {
	        var handler = CancelOrdersRequest;
	        if (handler != null)
            {
	            handler(this, EventArgs.Empty);
	        }
	    }

	   
        #endregion OnCancelOrders

	    #region Properties
	    /// <summary>
	    /// Классический вид
	    /// </summary>
	    public bool IsClassicView
        {
            // Derived from the related-goods panel: a visible panel means the non-classic view.
            // GetDefaultLotSearchingArgs passes the same expression as its classic-view flag.
            get { return !panelRelatedGoods.Visible; }
        }
       
        /// <summary>
        /// Строка поиска
        /// </summary>
		public string SearchText
        {
            // Returns the raw text box contents, untrimmed, so it may be empty or padded with
            // spaces.
            get { return txtSearch.Text; }
        }

		private Promotion SelectedPromotion
		{
			get
			{
			    // Gives null when the promotion control has not been created or it has no
			    // selection. Callers must check for null.
			    return UCPromotion != null ? UCPromotion.SelectedPromotion : null;
			}
		}

		#endregion
        #region Methods

	    #region GetKeyboardScannerBuffer
        /// <summary>
	    /// Получение буфера считывателя
	    /// </summary>
	    /// <returns></returns>
	    public string GetKeyboardScannerBuffer()
        {
            // Exposes the scanner's current accumulated input without clearing it.
            return _keyboardScanner.Buffer;
        } 
	    #endregion GetKeyboardScannerBuffer
		public IList GetChequeSourceList()
        {
            // When the grid has no binding source, a new empty list is returned on each call.
            // Adding to that list has no effect on the grid. Otherwise the DataSource is cast to
            // IList, which fails if the source does not implement it.
            if (grdChequeItems.BindingSource != null)
                return (IList)grdChequeItems.BindingSource.DataSource;
            else
                return new System.Collections.Generic.List<CHEQUE_ITEM>();
		}
		
        /// <summary>
        /// Позиционирование на строке в таблице чека по объекту строки чека
        /// </summary>
		public void SetChequeItemPosition(CHEQUE_ITEM chequeItem)
		{
			// Does nothing when the grid has no rows. The CurrencyManager is refreshed first so
			// that the index from GetChequeGuiIndex is applied against the list's current
			// contents.
			if (grdChequeItems.BindingSource.Count != 0)
			{
				grdChequeItems.BindingSource.CurrencyManager.Refresh();
				grdChequeItems.BindingSource.Position = GetChequeGuiIndex(chequeItem);
			}
		}

        /// <summary>
        /// Запрос на поиск по строке поиска
        /// </summary>
        /// <param name="isDiscountCard"></param>
        /// <returns></returns>
        public virtual LotSearchingEventArgs GetDefaultLotSearchingArgs(bool isDiscountCard, bool setFocusOnAnalog, bool showEmpty = true)
        {
            // Builds the search request from the current form state: the selected row, the search
            // text, the classic-view flag, the current row index, the scanner-input flag and the
            // flyout operation. The remaining arguments are fixed at true and three nulls. Being
            // virtual, derived forms can replace the defaults.
            return new LotSearchingEventArgs(GetSelectedChequeItem(), this.txtSearch.Text, !this.panelRelatedGoods.Visible, isDiscountCard, this.grdChequeItems.CurrentRowIndex, setFocusOnAnalog, this.KeyboardScannerInput, true, null, null, null, GetFlyoutPanelOperation());
        }
        /// <summary>
        /// Позиционирование на строке в таблице чека по порядковому номеру в таблице
        /// добавлен для операции отложенного чека, т.к. после позиционирования в событии срока используется метод получения выбранного в таблице объекта, а не позиции
        /// в источнике данных таблицы
        /// </summary>
        /// <param name="guiPosition"></param>
        public void SetChequeItemPosition(int guiPosition)
        {
            // Takes a grid position directly rather than a cheque item. Like the other overload,
            // it is skipped on an empty grid and refreshes the CurrencyManager before moving.
            if (grdChequeItems.BindingSource.Count != 0)
            {
                grdChequeItems.BindingSource.CurrencyManager.Refresh();
                grdChequeItems.BindingSource.Position = guiPosition;
            }
        }

	    public int GetChequeItemCount()
	    {
	        // Counts the rows currently held by the binding source, which assumes the grid already
	        // has one.
	        return grdChequeItems.BindingSource.Count;
	    }

        private void InitializeRobot()
        {
            var robotExists = RobotManager.Instance.RobotsExists;
            // Image 1 is set before anything else, so the picture starts in that state whether or
            // not a robot is connected.
            pbRobotConnected.Image = imageList.Images[1];
            if (robotExists)
            {
                // Subscribes only when robots exist. Calling this method again adds a second pair
                // of subscriptions.
                RobotManager.Instance.Connected += DeviceConnected;
                RobotManager.Instance.Disconnected += DeviceDisconnected;
            }

            // The label and picture are shown only when robots exist, so without a robot none of
            // the indicator appears.
            lblRobotState.Visible = pbRobotConnected.Visible = robotExists;

            if (RobotManager.Instance.SomebodyConnected) 
            {
                // Runs the Connected handler directly, with null sender and args, when a
                // connection already exists at startup. DeviceConnected therefore has to tolerate
                // null arguments.
                DeviceConnected(null, null);
}
        }
        #endregion Methods
    }
}
