/*
 * Runs the prescription-entry dialog for policy-based dispensing. It loads the patient's policy
 * through a static RecipeManager and keeps two parallel lists: grid rows in _recipeDetailList and
 * cheque lines in _currentCheque, matched by ID_LOT_GLOBAL. Stock for each lot is reserved under
 * the recipe's global id. F9 checks the form, syncs the rows to the cheque, registers the recipe,
 * and turns the returned sums into per-line discounts. It then unloads any stock robot and prints
 * the cheque. Robot events from shared singletons refresh the unload indicators. ShowForm reopens
 * a fresh form for as long as F3 asks for a new policy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.RetailRecipe;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher_CALROREX;
using ralraRex.ARMCasher_CALROREX.BusinessLogic;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.ARMCasher_CALROREX.Controls;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx.Controls;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.Kiz.Presentations;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core.Enums;
using ralraRex.StockRobot;
using ralraRex.StockRobot.Common.Events;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;


namespace ralraRex.ARMCasherNew
{
	/// <summary>
	/// Modal form that callers reach through ShowForm; the constructor subscribes to singleton
	/// events and Dispose detaches them.
	/// </summary>
	public class FrmRecipe : BaseFocusedForm
	{
		private MaskedTextBox txtBlankNum;
        /// <summary>
        /// Cheque built alongside the grid; InitRecipe replaces it, and F8 replaces it when the
        /// last line is removed.
        /// </summary>
        private ARMCasher.BusinessObjects.CHEQUE _currentCheque;
		private ralraRex.MetaData.Controls.DateControl dtpDateIssued;
		private ARMLabel label4;
		private MaskedTextBox txtPolNumber;
		private ARMLabel label6;
		private MaskedTextBox txtBlankSer;
		private ARMLabel label2;
		private ARMLabel label5;
		private MaskedTextBox txtPolSeries;
		private ARMLabel label1;
		private ARMLabel label7;
		private MaskedTextBox txtSCompany;
		private ARMGroupBox groupBox1;
		private ARMLabel label8;
		private MaskedTextBox txtPplName;
		private ARMLabel label10;
		private MaskedTextBox txtRemainSum;
		private ARMLabel label9;
		private MaskedTextBox txtFranchise;
		private ARMLabel label11;
        private CustomMetaPluginDictionarySelectControl txtLPU;
		private ARMLabel label12;
		private MaskedTextBox txtBirthday;
		private ARMGroupBox groupBox2;
		private ARMTableEditorControl grdDetail;
		private ARMGroupBox groupBox3;
        private ARMButton btnRemoveGoods;
        private ARMButton btnAddGoods;
        private ARMLabel label13;
		private ARMBarcodeTextBox txtSearch;
        /// <summary>
        /// Grid data source holding one row per lot; AddDetail merges repeat lots into the existing
        /// row instead of adding a second one.
        /// </summary>
        private readonly List<RECIPE_ITEM> _recipeDetailList = new List<RECIPE_ITEM>();
		private System.Windows.Forms.Panel panel1;
		private ARMLabel armLabel1;

		private MaskedTextBox txtStartDate;
		private MaskedTextBox txtEndDate;
		private ARMLabel armLabel2;


		/// <summary>
		/// Shared by every form instance and by the static helpers, which use it to reserve and
		/// load stock lots.
		/// </summary>
		private readonly static STOCK_DETAIL_BL StockDetailBl = new STOCK_DETAIL_BL();
        private System.Windows.Forms.Panel panel2;
        private AnimatedThrobber animatedThrobber;
        protected ARMLabel lblRobotUnloadState;
        private PictureBox pbUnloadRobot;
        protected ImageList imageList;
        /// <summary>
        /// Lets SearchBarcode be marshalled onto the UI thread from the scanner callback.
        /// </summary>
        private delegate void Search(string barcode);

		public FrmRecipe()
		{
			InitializeComponent();

			// Проверяем, нужно ли переоткрывать форму 
			// после закрытия
			ReInitRecipe = false;

            // Binds the grid to the detail list before any cheque or recipe data exists, so later
            // refreshes only need to re-read the list.
            InitGrid();
		    InitCheque();

            // These handlers sit on process-wide singletons, so Dispose must remove each of them
            // or the events would keep reaching a closed form.
            BusinessLogicEvents.Instance.RobotPickComplete += OnStockRobotPickCompleteEvent;
            BusinessLogicEvents.Instance.EndCheque += Instance_EndCheque;
            BusinessLogicEvents.Instance.CardTerminalPrintComplete += Instance_CardTerminalPrintCompleteEvent;
            StockRobotEvents.Instance.StockRobotPickStartEvent += OnStockRobotPickStartEvent;

            // Adds hint entries to the shortcut strip; the keys themselves are handled in
            // ProcessCmdKey.
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(System.Windows.Forms.Keys.None, System.Windows.Forms.Keys.F2, "Изменить выписанный товар", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(System.Windows.Forms.Keys.None, System.Windows.Forms.Keys.F3, "Ввести полис", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(System.Windows.Forms.Keys.None, System.Windows.Forms.Keys.F9, "Продолжить", ArmStyle.Old));
            stpMain.Items.Add(new ARMShotcutTooltipPanel.ARMShotcutTooltipPanelItem(System.Windows.Forms.Keys.None, System.Windows.Forms.Keys.F10, "Выход", ArmStyle.Old));
        }

        /// <summary>
        /// After card-terminal printing, the robot pick orders held for that cheque's lines are
        /// deleted.
        /// </summary>
        private static void Instance_CardTerminalPrintCompleteEvent(object sender, CardTerminalPrintCompleteEvent e)
        {
            ArmRobotBL.DelPickOrder(e.Item.CHEQUE_ITEMS, e.Item);
        }

        private void OnStockRobotPickStartEvent(object sender, StockRobotPickStartEventArgs e)
        {
            // Robot events may arrive on another thread, so the handler re-enters itself through
            // Invoke and touches controls only on the UI thread.
            if (!IsDisposed && InvokeRequired)
                Invoke((EventHandler<StockRobotPickStartEventArgs>)OnStockRobotPickStartEvent, sender, e);

            else
            {
                // While a pick runs, the spinner replaces the status picture; Object2Control hides
                // the spinner again on the next refresh.
                animatedThrobber.Visible = true;

                pbUnloadRobot.Visible = false;
                lblRobotUnloadState.Visible = true;
                lblRobotUnloadState.Text = "Выгружается";
            }
        }

	    /// <summary>
	    /// The parent is kept so PrintRecipeCheque can pass it to ChequeManager.
	    /// </summary>
	    public FrmRecipe(System.Windows.Forms.Form parent):this()
		{
			MainForm = parent;
		}

	    /// <summary>
		/// Признак переинициализации рецепта для работы полиса
		/// </summary>
		public bool ReInitRecipe { get; private set; }
		/// <summary>
		/// Static so the static helpers (Scompany, IdChequeGlobal, AskQuantity) can reach it;
		/// InitRecipe replaces it each time a form opens.
		/// </summary>
		public static RecipeManager RecipeManager { get; private set; }
		private System.Windows.Forms.Form MainForm { get; set; }
		/// <summary>
		/// Reloads the insurer on every access, keyed by the policy's ID_SCOMPANY, so it requires
		/// RecipeManager.Peoples to be set.
		/// </summary>
		private static SCOMPANY Scompany => new SCOMPANY_BL().LoadByCode(RecipeManager.Peoples.ID_SCOMPANY);
	    /// <summary>
	    /// Result of PrintRecipeCheque; ShowForm returns it, and it stays null when the form closes
	    /// without printing.
	    /// </summary>
	    private Tuple<DialogResult, Tuple<System.Windows.Forms.Message, System.Windows.Forms.Keys>> KeyInfo { get; set; }
        /// <summary>
        /// Returns Guid.Empty while there is no manager or recipe; this is the id that
        /// StockDetail_ReserveClear clears reserves under.
        /// </summary>
        public static Guid IdChequeGlobal => RecipeManager != null && RecipeManager.Recipe != null ? RecipeManager.Recipe.ID_RECIPE_GLOBAL : Guid.Empty;

	    /// <summary>
	    /// When a cheque ends, its robot pick orders are dropped for every cheque line.
	    /// </summary>
	    private static void Instance_EndCheque(object sender, EndChequeEvent e)
	    {
            ArmRobotBL.DelPickOrder(e.Item.CHEQUE_ITEMS, e.Item);
	    }

        /// <summary>
        /// A finished pick may be the last one outstanding, so the form refreshes, re-checks the
        /// unload state and prints only if that check passes.
        /// </summary>
        private void OnStockRobotPickCompleteEvent(object sender, RobotPickCompleteEventArgs e)
		{
            if (!IsDisposed && InvokeRequired)
                Invoke((EventHandler<RobotPickCompleteEventArgs>)OnStockRobotPickCompleteEvent, sender, e);
            else
            {
                Object2Control();
                if (!CheckUnloadStateBeforePrint()) return;
                // The state check can change the unload states, so the grid is refreshed again
                // before printing.
                Object2Control();
                PrintRecipeCheque();
            }
		}

		#region VirtualMethods
		/// <summary>
		/// Resets the recipe fields and empties the detail list; the policy fields are refilled by
		/// InitRecipe right after.
		/// </summary>
		private void InitializeForm()
		{
			txtBirthday.Text = string.Empty;
			txtBlankNum.Text = string.Empty;
			txtBlankSer.Text = string.Empty;
			txtFranchise.Text = string.Empty;
            txtLPU.Text = string.Empty;
			txtPolNumber.Text = string.Empty;
			txtPolSeries.Text = string.Empty;
			txtPplName.Text = string.Empty;
			txtRemainSum.Text = string.Empty;
			txtSCompany.Text = string.Empty;

			// Очищаем объекты
			_recipeDetailList.Clear();

			// Дата выписки рецепта
			dtpDateIssued.Value = DateTime.MinValue;

            // The list is changed in place, so the currency manager must be told to re-read it.
            grdDetail.BindingSource.CurrencyManager.Refresh();

            txtBlankSer.Focus();
		}
        private void InitCheque()
        {
            // New cheques are typed CALROREX; the callers then give the cheque the recipe's global
            // id.
            _currentCheque = new ARMCasher.BusinessObjects.CHEQUE();
            _currentCheque.CHEQUE_TYPE_ENUM = ChequeType.CALROREX;
        }
		private void InitGrid()
		{
			grdDetail.DataSource = _recipeDetailList;
		}
		private void InitRecipe()
		{
			// Every form opening builds a new manager, which then asks for the policy.
			RecipeManager = new RecipeManager(AppConfigManager.IdCashRegister);

			// Получаем сведения о полисе
			RecipeManager.GetPeoples();

			// Если процедура получения полиса была отменена, завершаем работу
			if (RecipeManager.Peoples == null)
				throw new Exception("Операция ввода полиса была прекращена.");

			// Проверяем наличие страховой компании в конфигурации

			var sCompanyBL = new SCOMPANY_BL();
			// Dispensing stops with an exception if the policy's insurer is missing or marked
			// deleted; ShowForm lets the exception reach its caller.
			if (!sCompanyBL.Exist(RecipeManager.Peoples.ID_SCOMPANY))
				throw new Exception("Запрещён отпуск по программе ДЛС: сведения о страховой компании отсутствуют в F3 TAIL.");
			if (sCompanyBL.IsDeleted(RecipeManager.Peoples.ID_SCOMPANY))
				throw new Exception("Запрещён отпуск по программе ДЛС: страховая компания удалена в F3 TAIL");

			//Удаление всех резервов
			StockDetail_ReserveClear();

			// Инициализируем переменные формы
			InitializeForm();

			// Из-за того, что для рецепта и полиса используется один класс менеджера,
			// при повторном отображении формы нельзя заново создавать объект рецепта
			// необходимо проверить наличие ссылки на него.
			// Т.о. у нового бланка будет проставлен новый ID_RECIPE_GLOBAL

			if (RecipeManager.Recipe == null)
			{
				// A new recipe gets a fresh global id, which is then used for the cheque id, the
				// stock reserves and the robot lookups.
				RecipeManager.Recipe = new RECIPE();
				RecipeManager.Recipe.ID_RECIPE_GLOBAL = Guid.NewGuid();
				RecipeManager.Recipe.Peoples = RecipeManager.Peoples;

				// Builds the patient name as surname, first name and patronymic separated by
				// spaces.
				RecipeManager.Recipe.PPL_NAME = $"{RecipeManager.Recipe.Peoples.PPL_FAM} {RecipeManager.Recipe.Peoples.PPL_IM} {RecipeManager.Recipe.Peoples.PPL_OT}";
				RecipeManager.Recipe.PPL_NUM = RecipeManager.Peoples.N_POL;
				RecipeManager.Recipe.PPL_SERIES = RecipeManager.Peoples.S_POL;
				RecipeManager.Recipe.ID_SCOMPANY = Scompany.ID_SCOMPANY;
			}

		    // The cheque takes the recipe's id so that reserves, robot pick quantities and the
		    // later ReserveClear all refer to one id.
		    _currentCheque = new ARMCasher.BusinessObjects.CHEQUE {ID_CHEQUE_GLOBAL = RecipeManager.Recipe.ID_RECIPE_GLOBAL};

            if (RecipeManager != null && RecipeManager.Recipe != null)
			{
				// Номер бланка рецепта
				txtBlankNum.Text = RecipeManager.Recipe.NUMBER_BLANK;
				// Серия бланка рецепта
				txtBlankSer.Text = RecipeManager.Recipe.SERIA_BLANK;
				SCOMPANY comp = Scompany;
				if (comp != null)
					txtSCompany.Text = comp.NAME;

				// Dates are shown as dd.MM.yyyy, e.g. 05.03.1980, and amounts with two decimals,
				// e.g. a franchise of 1234.5 shows as 1234.50.
				txtBirthday.Text = RecipeManager.Recipe.Peoples.PPL_DR.ToString("dd.MM.yyyy");
				txtFranchise.Text = RecipeManager.Recipe.Peoples.FRANCHISE.ToString("#0.00");
				txtRemainSum.Text = RecipeManager.Recipe.Peoples.BALANCE.ToString("#0.00");
				txtStartDate.Text = RecipeManager.Recipe.Peoples.DATE_BP.ToString("dd.MM.yyyy");
				txtEndDate.Text = RecipeManager.Recipe.Peoples.DATE_EP.ToString("dd.MM.yyyy");
				txtPolNumber.Text = RecipeManager.Recipe.PPL_NUM;
				txtPolSeries.Text = RecipeManager.Recipe.PPL_SERIES;
				txtPplName.Text = RecipeManager.Recipe.PPL_NAME;

				var lpuBL = new LPU_BL();
				// Stores the LPU id in the selector even when no name is found, so Controls2Object
				// reads it back unchanged.
				txtLPU.Id = RecipeManager.Recipe.ID_LPU;
				// ID_LPU is 0 while no LPU is set; Load then finds none.
				var lpu = lpuBL.Load((int)RecipeManager.Recipe.ID_LPU, false);
				if (lpu != null)
					txtLPU.Text = lpu.NAME;

				// Обновляем грид
                Object2Control();
			}
		}
		/// <summary>
		/// Collects numbered messages into a single dialog; an unset date and an empty LPU give "1.
		/// …" and "2. …" lines, and any message returns false.
		/// </summary>
		private bool ValidateControl()
		{
			var err = new System.Text.StringBuilder();
			int counter = 1;

			if (dtpDateIssued.Value == DateTime.MinValue)
				err.AppendFormat("{0}. Не задана дата выписки.\r\n", counter++);
			// MinValue is never later than now, so an unset date produces only the first date
			// message.
			if (dtpDateIssued.Value > DateTime.Now)
				err.AppendFormat("{0}. Дата выписки больше текущей.\r\n", counter++);
			// Passes only if an item is selected or some text is typed.
			if (txtLPU.SelectedItem == null && txtLPU.Text.Trim() == string.Empty)
				err.AppendFormat("{0}. Не задано ЛПУ.\r\n", counter++);



			if (!string.IsNullOrEmpty(err.ToString()))
			{
				System.Windows.Forms.MessageBox.Show(err.ToString(), "Предупреждение");
				return false;
			}

			return true;
		}
		private void Controls2Object()
		{
			if (RecipeManager != null && RecipeManager.Recipe != null)
			{
				// Copies just the user-editable recipe fields back; the policy fields were filled
				// in InitRecipe.
				RecipeManager.Recipe.NUMBER_BLANK = txtBlankNum.Text.Trim();
				RecipeManager.Recipe.SERIA_BLANK = txtBlankSer.Text.Trim();
				RecipeManager.Recipe.DATE_ISSUED = dtpDateIssued.Value;
				RecipeManager.Recipe.ID_LPU = txtLPU.Id;
			}
		}
		#endregion

		private void FrmRecipe_Load(object sender, EventArgs e)
		{
			// Focus starts on the grid so the arrow keys forwarded by ProcessCmdKey move through
			// the rows.
			SetFocusedControl(grdDetail);
		}

		private void F2()
		{
		    // Acts on the selected row; with no row, nothing happens.
		    var recipeItem = grdDetail.BindingSource.Current as RECIPE_ITEM;

		    if (recipeItem == null) return;

			using (var form = new FrmRecipeGoodsLpuSelect())
			{
				// The selection dialog receives the row's C_MNN value; only the returned goods'
				// name and id are copied back.
				form.C_MNN = recipeItem.C_MNN;

				if (form.ShowDialog() == DialogResult.OK && form.RecipeDetail != null)
				{
					recipeItem.GOODS_NAME_LPU = form.RecipeDetail.GOODS_NAME;
				    recipeItem.ID_GOODS_LPU = form.RecipeDetail.ID_GOODS;
				    // Changing the goods invalidates any earlier robot pick, so the row is reset
				    // to not picked with zero picked.
				    recipeItem.UnloadState = UnloadState.NotPicked;
				    recipeItem.PICKED_QUANTITY = 0;
				    grdDetail.BindingSource.ResetCurrentItem();
				}
			}
		}
		/// <summary>
		/// Closing with ReInitRecipe set makes ShowForm's loop open a new form, which asks for the
		/// policy again.
		/// </summary>
		private void F3()
		{
			if (RecipeManager != null && RecipeManager.Recipe != null)
			{
				// Any answer other than Yes, including Cancel, keeps the current policy.
				if (MessageBox.Show("Имется уже подтвержденный полис.\r\nЖелате ввести новые данные по полису?", "Предупреждение", MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
					return;
			}

			ReInitRecipe = true;
			Close();
		}
		/// <summary>
		/// Refreshes, prints through ChequeManager and closes; the returned key info becomes
		/// ShowForm's result, and the unload flag is not used here.
		/// </summary>
		private void PrintRecipeCheque()
		{
		    Object2Control();

            bool needUnloadAll;
		    KeyInfo = ChequeManager.PrintRecipeCheque(RecipeManager, _currentCheque, out needUnloadAll, false, MainForm);

            Close();
		}

	    /// <summary>
	    /// Only lines flagged IS_KIZ are checked, each through ValidateKiz.
	    /// </summary>
	    private static void ValidateCheque(CHEQUE cheque)
	    {
            if (cheque == null)
                throw new ArgumentNullException(nameof(cheque));

	        var chequeItems = cheque.CHEQUE_ITEMS;
	        var kizItems = chequeItems.Where(i => i.IS_KIZ).ToList();

	        kizItems.Foreach(ValidateKiz);
	    }

	    /// <summary>
	    /// Order matters: form fields, robot unload state and KIZ are checked first. The
	    /// guarantee-letter prompt comes next. The rows are then synced to the cheque and the
	    /// recipe is registered before discounts are computed from its reply. The robot unload and
	    /// printing come last.
	    /// </summary>
	    private void F9()
		{
			try
			{
				CHEQUE cheque = _currentCheque; 
				if (!ValidateControl()) 
					return;

                if(!CheckUnloadStateBeforePrint()) return;

                ValidateCheque(cheque);

                // The number of guarantee-letter rows is added to the insurer's cheque message.
                int rgl = _recipeDetailList.Count(r => r.HAS_GUARANTEE_LETTER);
			    if (rgl > 0 && !AskExtraDocument(MessageEvent.OnCheque, rgl))
			        return;

				// Must run before RegisterRecipe so the registered rows match the cheque lines in
				// quantity and membership.
				CorrectRecipeViaCheque();

				// Сохраяем данные в объекты
				Controls2Object();

				// Регистрируем рецепт
				RecipeManager.RegisterRecipe(_recipeDetailList);

				// Проверяем ответ
				if (RecipeManager.CallbackRecipe == null) 
					throw new Exception("Не удалось получить файл ответа по рецепту");

				// Uses CallbackRecipe, so it may run only after the null check above.
				ReCalculationDiscount(); 

                // If the robot unload does not succeed, the form stays open and nothing is
                // printed.
                if (!new ArmUnloadRobotFunctor().UnloadAllFromRobot(_currentCheque, PaymentType.RECIPE, false))
                {
                    return;
                }

                // Печать рецепта
                PrintRecipeCheque();
			}
			catch (Exception ex)
			{
                // Each failure is logged twice, as the message and as the full exception, then
                // shown; the form stays open.
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
				ExceptionManager.ShowException(ex);
			}
		}
		/// <summary>
		/// Adds goods from the selection dialog; AddDetail then asks for the quantity.
		/// </summary>
		private void Insert()
		{
			using (var form = new FrmRecipeGoodsSelect())
				if (form.ShowDialog() == DialogResult.OK && form.RecipeDetail != null)
					AddDetail(form.RecipeDetail, true, null);
		}
		/// <summary>
		/// The current row's reserve is set to 0 before it is removed, and its cheque line is found
		/// by lot id. When the last line goes, a fresh CALROREX cheque takes the place of the current
		/// one.
		/// </summary>
		private void F8()
		{

			// Clears the lot's reserve before the row and its cheque line are removed, so no stock
			// stays held for a deleted row.
			if (grdDetail.BindingSource.Current != null)
			{
				// Сброс резерва
                Guid idLotGlobal = ((RECIPE_ITEM)grdDetail.BindingSource.Current).ID_LOT_GLOBAL;
                StockDetailBl.Reserve(((RECIPE_ITEM)grdDetail.BindingSource.Current).ID_LOT_GLOBAL, 0, RecipeManager.Recipe.ID_RECIPE_GLOBAL);

				_recipeDetailList.Remove((RECIPE_ITEM)grdDetail.BindingSource.Current);

			    // Finds the cheque line by the lot id captured before the row was removed.
			    var chequeItem = _currentCheque.CHEQUE_ITEMS.Find(c => c.ID_LOT_GLOBAL.Equals(idLotGlobal));

			    _currentCheque.CHEQUE_ITEMS.Remove(chequeItem);
			    if (_currentCheque.CHEQUE_ITEMS.Count == 0)
			    {
                    InitCheque();
                    _currentCheque.ID_CHEQUE_GLOBAL = RecipeManager.Recipe.ID_RECIPE_GLOBAL;
			    }
			    grdDetail.BindingSource.CurrencyManager.Refresh();
			}
		    
            // Refreshes even when no row was selected.
            Object2Control();
		}
		#region Overrides of Control
		/// <summary>
		/// Navigation keys go to the focused control. Function keys run their action and then still
		/// reach the base handler. Exceptions thrown by F5 are not caught here.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			switch (keyData)
			{
				case System.Windows.Forms.Keys.Down:
				case System.Windows.Forms.Keys.Up:
				case System.Windows.Forms.Keys.PageDown:
				case System.Windows.Forms.Keys.PageUp:
					return PostMessageToFocusedControl(msg);

				case System.Windows.Forms.Keys.F2:
					F2();
					break;
				case System.Windows.Forms.Keys.F3:
					F3();
					break;
				case System.Windows.Forms.Keys.F5:
					F5();
					break;
				case System.Windows.Forms.Keys.F9:
					F9();
					break;
				case System.Windows.Forms.Keys.Insert:
					Insert();
					break;
				case System.Windows.Forms.Keys.F8:
					F8();
					break;
                case System.Windows.Forms.Keys.F10:
                    btnCancel_Click_1(null, null);
                    break;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

	    /// <summary>
	    /// Only a Yes answer clears the reserves and closes the dialog with Cancel.
	    /// </summary>
	    private void btnCancel_Click_1(object sender, EventArgs e)
	    {
	        if (MessageBox.Show(@"Желаете прекратить оформление рецепта?", @"Предупреждение", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
	        {
                StockDetail_ReserveClear(); 
	            DialogResult = DialogResult.Cancel;
	        }	        
	    }
		private void btnAddGoods_Click(object sender, EventArgs e)
		{
			Insert();
		}
		/// <summary>
		/// The scanner event may be raised off the UI thread, so the search runs through Invoke.
		/// </summary>
		private void txtSearch_OnDataReceived(ScannerDataReceivedEventArgs e)
		{
		    Invoke(new Search(SearchBarcode), e.BarCode);
		}

		/// <summary>
		/// Loads a lot by its global id; it can return null, which GetExistStockDetail turns into
		/// an exception.
		/// </summary>
		private static STOCK_DETAIL GetStockDetail(Guid idLotGlobal)
		{
			var stockDetailBL = StockDetailBl;
			if (stockDetailBL == null)
				throw new NullReferenceException("Не удается обратиться к менеджеру партий.");

            var stockDetail = stockDetailBL.Load(idLotGlobal, null, true);

			return stockDetail;
		}
		private static STOCK_DETAIL GetExistStockDetail(Guid idLotGlobal)
		{
			var stockDetail = GetStockDetail(idLotGlobal);
			if (stockDetail == null)
				throw new Exception($"Не удается получить партию с ID = {idLotGlobal}");

			return stockDetail;
		}
		/// <summary>
		/// Returns null when there is no cheque, no line list or no line with the row's lot id.
		/// </summary>
		private CHEQUE_ITEM GetChequeItemInCurrentCheque(RECIPE_ITEM recipeItem)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));

			CHEQUE_ITEM chequeItem = null;
			var cheque = _currentCheque;
			if (cheque != null)
			{
				var cheqItms = cheque.CHEQUE_ITEMS;
                Guid idLotGlobal = recipeItem.ID_LOT_GLOBAL;
				if (cheqItms != null)
                    chequeItem = cheqItms.Find(i => i.ID_LOT_GLOBAL == idLotGlobal);
			}

			return chequeItem;
		}
		/// <summary>
		/// Same lookup, but a missing line becomes an exception naming the lot id.
		/// </summary>
		private CHEQUE_ITEM GetExistChequeItemInCurrentCheque(RECIPE_ITEM recipeItem)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));

			var chequeItem = GetChequeItemInCurrentCheque(recipeItem);
			if (chequeItem == null)
				throw new Exception($"В чеке не найдена партия с ID = {recipeItem.ID_LOT_GLOBAL}");

			return chequeItem;
		}
		/// <summary>
		/// A KIZ counts as present if its GTIN_SGTIN value is already among the entity's KIZ.
		/// </summary>
		private static bool KisIsExist(ISimpleKizEntity kizEntity, KizItem kizItem)
		{
			if (kizEntity == null)
				throw new ArgumentNullException(nameof(kizEntity));

			if (kizItem == null)
				throw new ArgumentNullException(nameof(kizItem));

            var gtin = kizItem.GTIN_SGTIN;

			return kizEntity.Kiz.Select(k => k.GTIN_SGTIN).Contains(gtin);
		}
		/// <summary>
		/// Throws when the KIZ was already scanned for this line.
		/// </summary>
		private static void ValidateKizExist(ISimpleKizEntity kizEntity, KizItem kizItem)
		{
			if (kizEntity == null)
				throw new ArgumentNullException(nameof(kizEntity));

			if (kizItem == null)
				throw new ArgumentNullException(nameof(kizItem));

            if (KisIsExist(kizEntity, kizItem))
				throw new Exception($"Повторное сканирование КИЗ.");
		}
		/// <summary>
		/// A marked line passes only if its KIZ count equals QUANTITY and every KIZ is ready; 2
		/// scanned for a quantity of 3 fails with "2 из 3".
		/// </summary>
		private static void ValidateKiz(CHEQUE_ITEM item)
		{
			if (item == null)
				throw new ArgumentNullException(nameof(item));

			var name = item.GOODS_NAME;

			if (!item.IS_KIZ)
				throw new Exception($"Товар {name} не является маркированным.");

			var kiz = item.Kiz;
			var count = kiz.Count;
			var quantity = item.QUANTITY;
			if (count != quantity)
				throw new Exception($"Для позиции {name} не отсканированы КИЗ ({count} из {quantity})");

			// The first KIZ not yet marked ready is named in the error.
			var notReadyKkiz = kiz.FirstOrDefault(k => !k.IS_READY);
            if (notReadyKkiz != null)
			{
				var scan = notReadyKkiz.GTIN_SGTIN;
				throw new Exception($"Для позиции {name} КИЗ {scan} еще не обработан в системе ГИС Маркировка");
			}
		}
		private bool IsKiz(RECIPE_ITEM recipeItem)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));

			var chequeItem = GetExistChequeItemInCurrentCheque(recipeItem);

			return chequeItem.IS_KIZ;
		}
		/// <summary>
		/// Copies the row's quantity to its cheque line and, for marked goods, adds and checks the
		/// scanned KIZ. Any failure restores the old quantity, removes the added KIZ and rethrows.
		/// </summary>
		private void UpdateChequeItemQuantity(RECIPE_ITEM recipeItem, IKizEntity kizEntity)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));
			
			var chequeItem = GetExistChequeItemInCurrentCheque(recipeItem);
            var isKiz = chequeItem.IS_KIZ;
			var currentQuantity = chequeItem.QUANTITY;

		    KizItem kiz = null;
			try
			{
				// The new quantity is applied before the KIZ check, so ValidateKiz compares the
				// KIZ count with the new value.
				chequeItem.QUANTITY = recipeItem.QUANTITY;

				if (isKiz)
				{
					if (kizEntity != null)
					{
                        kiz = KizController.CreateKiz(kizEntity);
						ValidateKizExist(chequeItem, kiz);
						chequeItem.Kiz.Add(kiz);
					}

					ValidateKiz(chequeItem);
				}
			}
			catch
			{
				chequeItem.QUANTITY = currentQuantity;

				if (isKiz && kiz != null)
				{
					chequeItem.Kiz.Remove(kiz);
				}

				throw;
			}

			// For lines from a robot store, the unload state is re-checked after the quantity
			// change.
			if (RobotManager.Instance.RobotsExists && RobotManager.Instance.IsStockRobot(chequeItem.ID_STORE))
				ArmRobotBL.VerifyUnloadState(chequeItem);
		}
		private static CHEQUE_ITEM CreateChequeItem(STOCK_DETAIL stockDetail)
		{
			if (stockDetail == null)
				throw new ArgumentNullException(nameof(stockDetail));

			return ChequeManager.CreateChequeItemByStockDetail(stockDetail);
		}
		/// <summary>
		/// Creates the cheque line for a new row from its stock lot. The line reuses the row's
		/// global id and the cheque's id. Marked goods must pass ValidateKiz at once, before the
		/// line is added.
		/// </summary>
		private void AddChequeItem(RECIPE_ITEM recipeItem, IKizEntity kizEntity)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));

            Guid idLotGlobal = recipeItem.ID_LOT_GLOBAL;
			var stockDetail = GetExistStockDetail(idLotGlobal);
            var chequeItem = CreateChequeItem(stockDetail);
            chequeItem.QUANTITY = recipeItem.QUANTITY;
            chequeItem.ID_CHEQUE_ITEM_GLOBAL = recipeItem.ID_RECIPE_ITEM_GLOBAL;
            chequeItem.ID_CHEQUE_GLOBAL = _currentCheque.ID_CHEQUE_GLOBAL;
            var isKiz = chequeItem.IS_KIZ;
            if (isKiz)
            {
                if (kizEntity != null)
                {
                    var kiz = KizController.CreateKiz(kizEntity);
                    ValidateKizExist(chequeItem, kiz);
                    chequeItem.Kiz.Add(kiz);
                }

                ValidateKiz(chequeItem);
            }

            // Robot-store lines start as not picked, and both the line and the row take the
            // quantity the robot has already picked for this cheque and lot.
            if (RobotManager.Instance.RobotsExists && RobotManager.Instance.IsStockRobot(recipeItem.ID_STORE))
            {
                chequeItem.UnloadState = recipeItem.UnloadState = UnloadState.NotPicked;
                var pickedQuantity = RobotManager.Instance.GetItemPickedQuantity(_currentCheque.ID_CHEQUE_GLOBAL,
                    recipeItem.ID_LOT_GLOBAL);
                chequeItem.PICKED_QUANTITY = pickedQuantity;
                recipeItem.PICKED_QUANTITY = Convert.ToInt32(pickedQuantity);
            }

            // Totals are recalculated once the line is in the cheque.
            _currentCheque.CHEQUE_ITEMS.Add(chequeItem);

            _currentCheque.CalculateFields();
		}
		/// <summary>
		/// Changes the selected row's quantity through a dialog; marked goods are refused because
		/// their quantity must match the scanned KIZ.
		/// </summary>
		private void F5()
		{
		    var recipeItem = (RECIPE_ITEM)grdDetail.BindingSource.Current;

			if (recipeItem == null)
				return;

            if (IsKiz(recipeItem))
                throw new Exception(@"Попытка изменить количество маркированногго товара в рецепте по позиции " +
                                    recipeItem.GOODS_NAME);

            int currentQuantity = recipeItem.QUANTITY;
			try
			{
				var quantity = FrmQuantity.ShowForm(RecipeManager.Recipe.ID_RECIPE_GLOBAL, recipeItem.ID_LOT_GLOBAL, recipeItem.QUANTITY, null, 
                        false, false, true);

				if (quantity.HasValue)
				{
                    // With a guarantee letter, the new quantity is applied only after the
                    // insurer's message is confirmed.
                    if (!recipeItem.HAS_GUARANTEE_LETTER || AskExtraDocument(MessageEvent.OnScan))
                    {
                        recipeItem.QUANTITY = Convert.ToInt32(quantity.Value);
                        grdDetail.BindingSource.CurrencyManager.Refresh();
                    }
                }
			    // Runs even when the dialog was cancelled; the line then just takes the unchanged
			    // row quantity.
			    UpdateChequeItemQuantity(recipeItem, null);
                Object2Control();
			}
			catch
			{
				// Restores the row's quantity on any failure before rethrowing.
				recipeItem.QUANTITY = currentQuantity;
				throw;
			}
		}

		/// <summary>
		/// Adds a row, or adds to the row that already holds the same lot. It checks the quantity
		/// against ACCESSIBLE and keeps the cheque line in step. It then reserves the row's total
		/// quantity and selects the row in the grid.
		/// </summary>
		private void AddDetail(RECIPE_ITEM recipeItem, bool needToAskQuantity, IKizEntity kizEntity)
		{
			if (recipeItem == null)
				throw new ArgumentNullException(nameof(recipeItem));

            if (recipeItem.HAS_GUARANTEE_LETTER)
		    {
                if (!AskExtraDocument(MessageEvent.OnScan))
                    return;
            }

		    Guid idLotGlobal = recipeItem.ID_LOT_GLOBAL;
			var itemInTable = _recipeDetailList.Find(rd => rd.ID_LOT_GLOBAL == idLotGlobal);
			var exists = itemInTable != null;
			// An existing row supplies its current quantity as the base. A new row gets its
			// quantity from the dialog, or 1 when no question is asked.
			var quantity = exists
				? itemInTable.QUANTITY
				: needToAskQuantity
					? AskQuantity(recipeItem)
					: 1;
			
			// A cancelled quantity dialog returns 0, which ends here with an exception.
			if (quantity <= 0)
				throw new Exception($"Попытка добавить в рецепт позицию {recipeItem.GOODS_NAME} с неположительным количеством");

		    var newQuantity = quantity;
			if (exists)
			{
				try
				{
					// The incoming item's QUANTITY is added to the existing row; e.g. 2 in the
					// grid plus a scanned 1 gives 3, checked against ACCESSIBLE.
					newQuantity += recipeItem.QUANTITY;
					ValidateAccessible(newQuantity, itemInTable.ACCESSIBLE);
					itemInTable.QUANTITY = newQuantity;
                    UpdateChequeItemQuantity(itemInTable, kizEntity);
				}
				catch
				{
					// Rolls the row back to its previous quantity if the check or the cheque
					// update fails.
					itemInTable.QUANTITY = quantity;
					throw;
				}
				recipeItem = itemInTable;
			}
			else
			{
				// A new row takes the quantity from above, not its own QUANTITY, and is listed
				// only after its cheque line was created.
				ValidateAccessible(newQuantity, recipeItem.ACCESSIBLE);
				recipeItem.QUANTITY = newQuantity;
				AddChequeItem(recipeItem, kizEntity);
				_recipeDetailList.Add(recipeItem);
			}

			// Обновляем остаток
            StockDetailBl.Reserve(recipeItem.ID_LOT_GLOBAL, recipeItem.QUANTITY, RecipeManager.Recipe.ID_RECIPE_GLOBAL);
            // REMAINS is reduced by the row's full quantity after each reservation.
            recipeItem.REMAINS -= recipeItem.QUANTITY;

			grdDetail.ResetBindings();
			grdDetail.BindingSource.CurrencyManager.Refresh();
			// Moves the grid cursor to the row just added or updated.
			grdDetail.BindingSource.Position = grdDetail.BindingSource.IndexOf(recipeItem);
            
            Object2Control();
        }
		/// <summary>
		/// Throws when the quantity exceeds what is accessible; the amount is formatted with no
		/// decimals, so 4.9 shows as 5.
		/// </summary>
		private static void ValidateAccessible(int quantity, decimal accessible)
		{
			if (quantity > accessible)
				throw new Exception($"Недостаточно товара на складе. Доступно {accessible.ToString("#0")}.");
		}
		/// <summary>
		/// Opens the quantity dialog for the lot; a cancelled dialog gives 0.
		/// </summary>
		private static int AskQuantity(RECIPE_ITEM recipeDetail)
		{
			var resultQuantity = FrmQuantity.ShowForm(RecipeManager.Recipe.ID_RECIPE_GLOBAL, recipeDetail.ID_LOT_GLOBAL, 
                                                recipeDetail.QUANTITY, null, 
                                                false, false, true);

			return resultQuantity == null ? 0 : Convert.ToInt32(resultQuantity);
		}
	    /// <summary>
	    /// Shows the insurer's on-scan or on-cheque message and returns true only on Yes. An empty
	    /// message returns true without asking. A goodsCount of 0 or more is added to the text, and
	    /// the default -1 leaves it out.
	    /// </summary>
	    private static bool AskExtraDocument(MessageEvent messageEvent, int goodsCount = -1)
	    {
	        var scomp = Scompany;
	        var msg = messageEvent == MessageEvent.OnScan ? scomp.MESSAGE_ON_SCAN : scomp.MESSAGE_ON_CHEQUE;

	        if (string.IsNullOrEmpty(msg))
                return true;

	        if (goodsCount >= 0)
	            msg += string.Format("\n\nКоличество препаратов - {0}", goodsCount);

	        var confirm = MessageBox.Show(msg, @"Предупреждение", MessageBoxButtons.YesNoCancel);
            return confirm == DialogResult.Yes;
	    }
	    /// <summary>
	    /// Recalculates the cheque and refreshes its robot unload states. It copies each line's
	    /// state and picked quantity to the row with the same lot. The robot indicators are shown
	    /// only if some line comes from a robot store.
	    /// </summary>
	    private void Object2Control()
		{
            _currentCheque.CalculateFields();

            var hasRobot = _currentCheque.CHEQUE_ITEMS.Any(item => RobotManager.Instance.IsStockRobot(item.ID_STORE));
            // The spinner is hidden first; SetCurrentUnloadState shows it again only while picking
            // is in progress.
            animatedThrobber.Visible = false;

            ArmRobotBL.RefreshUnloadState(_currentCheque, false);

            foreach (var item in _recipeDetailList)
            {
                var chequeItem = _currentCheque.CHEQUE_ITEMS.Find(ci => ci.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                if (chequeItem == null)
                    continue;

                item.UnloadState = chequeItem.UnloadState;
                item.UNLOAD_STATUS = chequeItem.UNLOAD_STATUS;
                // The cheque's decimal picked quantity becomes an int, and null stays null.
                item.PICKED_QUANTITY = chequeItem.PICKED_QUANTITY.HasValue ? Convert.ToInt32(chequeItem.PICKED_QUANTITY.Value) : (int?)null;
            }
            
			if (hasRobot)
			{
			    pbUnloadRobot.Visible = true;
			    lblRobotUnloadState.Visible = true;
			    SetCurrentUnloadState();
			}
            else
            {
                pbUnloadRobot.Visible = false;
                lblRobotUnloadState.Visible = false;
            }
            grdDetail.DataSource = _recipeDetailList;
            grdDetail.Refresh();
            grdDetail.BindingSource.CurrencyManager.Refresh();
		}
        /// <summary>
        /// Shows the cheque's overall unload text and icon. Error and not picked use image 3, OK
        /// uses 0 and post-fail OK uses 1. Picking swaps the icon for the spinner.
        /// </summary>
        private void SetCurrentUnloadState()
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(SetCurrentUnloadState));

            // With no images loaded, both the text and the icon are left unchanged.
            if (imageList.Images.Count == 0)
                return;

            lblRobotUnloadState.Text = _currentCheque.UnloadStateText;
            switch (_currentCheque.UnloadState)
            {
                case UnloadState.RobotError:
                    pbUnloadRobot.Image = imageList.Images[3];
                    break;
                case UnloadState.NotPicked:
                    pbUnloadRobot.Image = imageList.Images[3];
                    break;
                case UnloadState.RecipeOk:
                    pbUnloadRobot.Image = imageList.Images[0];
                    break;
                case UnloadState.RecipeProcessPicking:
                    pbUnloadRobot.Visible = false;
                    animatedThrobber.Visible = true;
                    break;
                case UnloadState.PostFailOk:
                    pbUnloadRobot.Image = imageList.Images[1];
                    break;
            }
        }
		/// <summary>
		/// Turns a scanned code into a recipe row. A KIZ is normalised, reduced to its GTIN_SGTIN
		/// and matched to a stock lot, which is then searched by its internal barcode with no
		/// dialog. Other codes are searched directly, and the dialog opens only if that search
		/// fails.
		/// </summary>
		private void SearchBarcode(string filter)
		{
			txtSearch.Text = string.Empty;

            RECIPE_ITEM recipeItem = null;
			var firstInStore = false;
            var isKiz = KizParser.IsKiz(filter);
		    STOCK_DETAIL stockDetail = null;

            if (isKiz)
		    {
                filter = GTINUtilsEx.KizCorrect(Kz.UI, filter);
                var elem = new KizItem { KIZ = filter };
                filter = elem.GTIN_SGTIN;
                var stockDetailBl = new STOCK_DETAIL_BL();
                var details = stockDetailBl.List(barcode: filter).ToList();

                // With no lot for the KIZ, no row is found and the method ends with "not found";
                // with several lots, the first is used after a warning.
                switch (details.Count)
                {
                    case 0:
                        break;

                    case 1:
                        stockDetail = details.First();
                        break;

                    default:
                        MessageBox.Show(@"По данному КИЗ было найдено несколько товаров! Выбирается первый из них.",
                            @"Несколько товаров по КИЗ");

                        stockDetail = details.First();
                        break;
                }
            }

            using (var form = new FrmRecipeGoodsSelect())
			{
                if (isKiz)
                {
                    if (stockDetail != null)
                    {
                        filter = stockDetail.INTERNAL_BARCODE;
						form.SearchBarcode(filter);

						if (!form.CheckRecipeGoodsOnlyView())
						{
							recipeItem = form.RecipeDetail;
						}
                    }
                     
                }
                else
                {
                    // firstInStore is true only when the user picked goods in the dialog, and it
                    // makes AddDetail ask for a quantity.
                    var result = form.SearchBarcode(filter);
                    if (!result)
							firstInStore = form.ShowDialog() == DialogResult.OK;

					// A view-only result leaves recipeItem null, which leads to the "not found"
					// exception below.
					if (!form.CheckRecipeGoodsOnlyView())
					{
						recipeItem = form.RecipeDetail;
					}
				}				
			}

			// The lot found for a KIZ is passed on as the KIZ entity; for plain barcodes it is
			// null.
			if (recipeItem != null)
				AddDetail(recipeItem, firstInStore, stockDetail);
			else
				throw new Exception("Товар на складе не найден.");
		}

		/// <summary>
		/// Limits the LPU dictionary to the policy's insurer before the picker opens.
		/// </summary>
		private void txtLPU_BeforePluginShow(object sender, CancelEventArgs e)
		{
			txtLPU.PluginForm.Grid(0).SetParameterValue("@ID_SCOMPANY", RecipeManager.Peoples.ID_SCOMPANY);
		}

		private void FrmRecipe_FormClosed(object sender, FormClosedEventArgs e)
		{
			StockDetail_ReserveClear();
		}

		private void btnRemoveGoods_Click_1(object sender, EventArgs e)
		{
			F8();
		}
        private void FrmRecipe_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposing here runs the Dispose override below, so the event handlers are detached
            // and reserves cleared while the form closes.
            base.Dispose();
        }

        /// <summary>
        /// Detaches every singleton handler that the constructor attached and clears the reserves
        /// before the components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            BusinessLogicEvents.Instance.RobotPickComplete -= OnStockRobotPickCompleteEvent;
            BusinessLogicEvents.Instance.EndCheque -= Instance_EndCheque;
            BusinessLogicEvents.Instance.CardTerminalPrintComplete -= Instance_CardTerminalPrintCompleteEvent;
            StockRobotEvents.Instance.StockRobotPickStartEvent -= OnStockRobotPickStartEvent;
			StockDetail_ReserveClear();

			if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		
        /// <summary>
        /// The robot check can change the unload states, so the form is refreshed before the result
        /// is returned.
        /// </summary>
        private bool CheckUnloadStateBeforePrint()
        {
            var res = ArmRobotBL.CheckUnloadStateBeforePrint(_currentCheque);
            Object2Control();
            return res;
        }

        /// <summary>
        /// Clears leftover reserves first, then opens a new form for each pass while the last form
        /// set ReInitRecipe. It returns that form's KeyInfo, which is null if nothing was printed.
        /// </summary>
        public static Tuple<DialogResult, Tuple<System.Windows.Forms.Message, System.Windows.Forms.Keys>> ShowForm(System.Windows.Forms.Form parent)
		{
			// Runs before InitRecipe, so it uses the previous recipe's id, or Guid.Empty if there
			// was none.
			StockDetail_ReserveClear();

			bool loop = true;
            System.Tuple<DialogResult, Tuple<System.Windows.Forms.Message, System.Windows.Forms.Keys>> result = null;
			while (loop)
			{
                using (var frm = new FrmRecipe(parent))
				{
					frm.InitRecipe();
					frm.ShowDialog();
					loop = frm.ReInitRecipe;
                    result = frm.KeyInfo;
                }
			}

            return result;
		}

        private void CorrectRecipeViaCheque()
        {
            lock (_recipeDetailList)
            {
                // Walks backwards so that removing a row does not skip the next one.
                for (int i = _recipeDetailList.Count - 1; i >= 0; i--)
                {
                    RECIPE_ITEM item = _recipeDetailList[i];
                    CHEQUE_ITEM chequeItem = _currentCheque.CHEQUE_ITEMS.Find(fd => fd.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
                    if (chequeItem != null)
                    {
                        // The cheque quantity wins: a row of 3 with a line of 2 becomes 2, takes
                        // the line's robot state and re-reserves 2.
                        if (chequeItem.QUANTITY != item.QUANTITY)
                        {
                            item.QUANTITY = Convert.ToInt32(chequeItem.QUANTITY);
                            item.PICKED_QUANTITY = chequeItem.PICKED_QUANTITY.HasValue ? Convert.ToInt32(chequeItem.PICKED_QUANTITY.Value) : (int?)null;
                            item.UnloadState = chequeItem.UnloadState;
                            item.UNLOAD_STATUS = chequeItem.UNLOAD_STATUS;

                            StockDetailBl.Reserve(item.ID_LOT_GLOBAL, chequeItem.QUANTITY, RecipeManager.Recipe.ID_RECIPE_GLOBAL);
                        }
                    }
                    else
                    {
                        // A row whose cheque line is gone has its reserve set to 0 and is dropped.
                        StockDetailBl.Reserve(item.ID_LOT_GLOBAL, 0, RecipeManager.Recipe.ID_RECIPE_GLOBAL);
                        _recipeDetailList.Remove(item);
                    }
                }
            }
            // Перерисовываем грид
            grdDetail.DataSource = _recipeDetailList;
            grdDetail.Refresh();
            grdDetail.BindingSource.CurrencyManager.Refresh();
        }

        /// <summary>
        /// Resets payments and moves the cheque to the callback's id and SUM_SK. Each line's
        /// discounts are rebuilt from the matching callback item, and a line with no match keeps
        /// none.
        /// </summary>
        private void ReCalculationDiscount()
        {
            _currentCheque.ClearChequePayments();
            _currentCheque.ID_CHEQUE_GLOBAL = RecipeManager.CallbackRecipe.ID_RECIPE_GLOBAL;
            _currentCheque.SUM_SK = RecipeManager.CallbackRecipe.SUM_SK;
            _currentCheque.CHEQUE_TYPE_ENUM = ChequeType.CALROREX;
            foreach (ARMCasher.BusinessObjects.CHEQUE_ITEM chequeItem in _currentCheque.CHEQUE_ITEMS)
            {
                chequeItem.Discount2MakeItemList.Clear();

                var currentItem = chequeItem;
                RECIPE_ITEM recipeItem = RecipeManager.CallbackRecipe.Items.Find(r => r.ID_LOT_GLOBAL == currentItem.ID_LOT_GLOBAL);
                if (recipeItem != null)
                {
                    chequeItem.ID_CHEQUE_ITEM_GLOBAL = recipeItem.ID_RECIPE_ITEM_GLOBAL;
                    // The discount is what the recipe covers, SUM_ALL minus SUM_PAY; e.g. 500 −
                    // 120 gives 380, and zero or less adds nothing.
                    decimal sum_calrorex = recipeItem.SUM_ALL - recipeItem.SUM_PAY;
                    if (sum_calrorex > 0)
                    {
                        Discount2.BusinessObjects.DISCOUNT2_MAKE_ITEM discount2MakeItem = new Discount2.BusinessObjects.DISCOUNT2_MAKE_ITEM();
                        discount2MakeItem.AMOUNT = sum_calrorex;
                        discount2MakeItem.ID_CHEQUE_ITEM_GLOBAL = chequeItem.ID_CHEQUE_ITEM_GLOBAL;
                        discount2MakeItem.DISCOUNT2_NAME = "Рецепт";
                        chequeItem.Discount2MakeItemList.Add(discount2MakeItem);
                    }
                }
            }

            _currentCheque.CalculateFields();

        }

        private static void StockDetail_ReserveClear()
        {
            // Clears every reserve held under the current recipe id; the cast picks the XDocument
            // overload.
            ralraRex.ARMBusinessLogic.STOCK_DETAIL_BL.ReserveClear(IdChequeGlobal, (XDocument)null);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer container for the ImageList; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Designer layout; the ImageList key order set here fixes the indices 0, 1 and 3 that
		/// SetCurrentUnloadState uses.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRecipe));
            this.dtpDateIssued = new ralraRex.MetaData.Controls.DateControl();
            this.label4 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtBlankNum = new System.Windows.Forms.MaskedTextBox();
            this.txtPolNumber = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtBlankSer = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label5 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtPolSeries = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label7 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtSCompany = new System.Windows.Forms.MaskedTextBox();
            this.groupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.armLabel1 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label12 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label10 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtEndDate = new System.Windows.Forms.MaskedTextBox();
            this.txtStartDate = new System.Windows.Forms.MaskedTextBox();
            this.txtBirthday = new System.Windows.Forms.MaskedTextBox();
            this.txtRemainSum = new System.Windows.Forms.MaskedTextBox();
            this.armLabel2 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label9 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.label8 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.txtFranchise = new System.Windows.Forms.MaskedTextBox();
            this.txtPplName = new System.Windows.Forms.MaskedTextBox();
            this.label11 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.groupBox2 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.txtLPU = new ralraRex.ARMCasher_CALROREX.Controls.CustomMetaPluginDictionarySelectControl();
            this.label13 = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.grdDetail = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.groupBox3 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.btnRemoveGoods = new ralraRex.ARMCommon.Controls.ARMButton();
            this.btnAddGoods = new ralraRex.ARMCommon.Controls.ARMButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbUnloadRobot = new System.Windows.Forms.PictureBox();
            this.animatedThrobber = new ralraRex.CommonEx.Controls.AnimatedThrobber();
            this.lblRobotUnloadState = new ralraRex.ARMCommon.Controls.ARMLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).BeginInit();
            this.SuspendLayout();
            // 
            // dtpDateIssued
            // 
            this.dtpDateIssued.Checked = true;
            this.dtpDateIssued.DefaultDay = 27;
            this.dtpDateIssued.DefaultMonth = 2;
            this.dtpDateIssued.DefaultYear = 2009;
            this.dtpDateIssued.ErrorColor = System.Drawing.Color.Red;
            this.dtpDateIssued.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpDateIssued.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.dtpDateIssued.Location = new System.Drawing.Point(127, 82);
            this.dtpDateIssued.Margin = new System.Windows.Forms.Padding(4);
            this.dtpDateIssued.Mask = "00/00/0000";
            this.dtpDateIssued.MaxDate = new System.DateTime(((long)(0)));
            this.dtpDateIssued.MinDate = new System.DateTime(((long)(0)));
            this.dtpDateIssued.Name = "dtpDateIssued";
            this.dtpDateIssued.NormalColor = System.Drawing.SystemColors.Window;
            this.dtpDateIssued.Size = new System.Drawing.Size(96, 22);
            this.dtpDateIssued.TabIndex = 2;
            this.dtpDateIssued.Text = "27022009";
            this.dtpDateIssued.Value = new System.DateTime(2009, 2, 27, 12, 41, 26, 671);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(15, 84);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 16);
            this.label4.TabIndex = 9;
            this.label4.Text = "Дата выписки:";
            // 
            // txtBlankNum
            // 
            this.txtBlankNum.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtBlankNum.Location = new System.Drawing.Point(369, 22);
            this.txtBlankNum.Margin = new System.Windows.Forms.Padding(4);
            this.txtBlankNum.Name = "txtBlankNum";
            this.txtBlankNum.Size = new System.Drawing.Size(248, 22);
            this.txtBlankNum.TabIndex = 1;
            // 
            // txtPolNumber
            // 
            this.txtPolNumber.BackColor = System.Drawing.SystemColors.Window;
            this.txtPolNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtPolNumber.Location = new System.Drawing.Point(279, 52);
            this.txtPolNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtPolNumber.Name = "txtPolNumber";
            this.txtPolNumber.ReadOnly = true;
            this.txtPolNumber.Size = new System.Drawing.Size(106, 22);
            this.txtPolNumber.TabIndex = 2;
            this.txtPolNumber.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(249, 25);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "Номер рецепта:";
            // 
            // txtBlankSer
            // 
            this.txtBlankSer.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtBlankSer.Location = new System.Drawing.Point(131, 22);
            this.txtBlankSer.Margin = new System.Windows.Forms.Padding(4);
            this.txtBlankSer.Name = "txtBlankSer";
            this.txtBlankSer.Size = new System.Drawing.Size(110, 22);
            this.txtBlankSer.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(174, 55);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Номер полиса:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.Location = new System.Drawing.Point(12, 25);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "Серия рецепта:";
            // 
            // txtPolSeries
            // 
            this.txtPolSeries.BackColor = System.Drawing.SystemColors.Window;
            this.txtPolSeries.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtPolSeries.Location = new System.Drawing.Point(84, 52);
            this.txtPolSeries.Margin = new System.Windows.Forms.Padding(4);
            this.txtPolSeries.Name = "txtPolSeries";
            this.txtPolSeries.ReadOnly = true;
            this.txtPolSeries.Size = new System.Drawing.Size(84, 22);
            this.txtPolSeries.TabIndex = 1;
            this.txtPolSeries.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(8, 55);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Серия:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(8, 27);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(151, 16);
            this.label7.TabIndex = 7;
            this.label7.Text = "Страховая компания:";
            // 
            // txtSCompany
            // 
            this.txtSCompany.BackColor = System.Drawing.SystemColors.Window;
            this.txtSCompany.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSCompany.Location = new System.Drawing.Point(164, 24);
            this.txtSCompany.Margin = new System.Windows.Forms.Padding(4);
            this.txtSCompany.Name = "txtSCompany";
            this.txtSCompany.ReadOnly = true;
            this.txtSCompany.Size = new System.Drawing.Size(221, 22);
            this.txtSCompany.TabIndex = 0;
            this.txtSCompany.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.armLabel1);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtEndDate);
            this.groupBox1.Controls.Add(this.txtStartDate);
            this.groupBox1.Controls.Add(this.txtBirthday);
            this.groupBox1.Controls.Add(this.txtRemainSum);
            this.groupBox1.Controls.Add(this.txtPolSeries);
            this.groupBox1.Controls.Add(this.txtSCompany);
            this.groupBox1.Controls.Add(this.armLabel2);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtFranchise);
            this.groupBox1.Controls.Add(this.txtPplName);
            this.groupBox1.Controls.Add(this.txtPolNumber);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(625, 141);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Информация по полису";
            // 
            // armLabel1
            // 
            this.armLabel1.AutoSize = true;
            this.armLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel1.Location = new System.Drawing.Point(61, 108);
            this.armLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel1.Name = "armLabel1";
            this.armLabel1.Size = new System.Drawing.Size(90, 16);
            this.armLabel1.TabIndex = 7;
            this.armLabel1.Text = "Действует с:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(409, 108);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(113, 16);
            this.label12.TabIndex = 7;
            this.label12.Text = "Дата рождения:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label10.Location = new System.Drawing.Point(394, 29);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 16);
            this.label10.TabIndex = 7;
            this.label10.Text = "Остаток руб.:";
            // 
            // txtEndDate
            // 
            this.txtEndDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtEndDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtEndDate.Location = new System.Drawing.Point(289, 105);
            this.txtEndDate.Margin = new System.Windows.Forms.Padding(4);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.ReadOnly = true;
            this.txtEndDate.Size = new System.Drawing.Size(96, 22);
            this.txtEndDate.TabIndex = 4;
            this.txtEndDate.TabStop = false;
            // 
            // txtStartDate
            // 
            this.txtStartDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtStartDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtStartDate.Location = new System.Drawing.Point(159, 105);
            this.txtStartDate.Margin = new System.Windows.Forms.Padding(4);
            this.txtStartDate.Name = "txtStartDate";
            this.txtStartDate.ReadOnly = true;
            this.txtStartDate.Size = new System.Drawing.Size(96, 22);
            this.txtStartDate.TabIndex = 4;
            this.txtStartDate.TabStop = false;
            // 
            // txtBirthday
            // 
            this.txtBirthday.BackColor = System.Drawing.SystemColors.Window;
            this.txtBirthday.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtBirthday.Location = new System.Drawing.Point(530, 105);
            this.txtBirthday.Margin = new System.Windows.Forms.Padding(4);
            this.txtBirthday.Name = "txtBirthday";
            this.txtBirthday.ReadOnly = true;
            this.txtBirthday.Size = new System.Drawing.Size(87, 22);
            this.txtBirthday.TabIndex = 4;
            this.txtBirthday.TabStop = false;
            // 
            // txtRemainSum
            // 
            this.txtRemainSum.BackColor = System.Drawing.SystemColors.Window;
            this.txtRemainSum.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtRemainSum.Location = new System.Drawing.Point(501, 25);
            this.txtRemainSum.Margin = new System.Windows.Forms.Padding(4);
            this.txtRemainSum.Name = "txtRemainSum";
            this.txtRemainSum.ReadOnly = true;
            this.txtRemainSum.Size = new System.Drawing.Size(116, 22);
            this.txtRemainSum.TabIndex = 4;
            this.txtRemainSum.TabStop = false;
            // 
            // armLabel2
            // 
            this.armLabel2.AutoSize = true;
            this.armLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.armLabel2.Location = new System.Drawing.Point(262, 108);
            this.armLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.armLabel2.Name = "armLabel2";
            this.armLabel2.Size = new System.Drawing.Size(24, 16);
            this.armLabel2.TabIndex = 6;
            this.armLabel2.Text = "по";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label9.Location = new System.Drawing.Point(393, 55);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(81, 16);
            this.label9.TabIndex = 6;
            this.label9.Text = "Франшиза:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(9, 81);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 16);
            this.label8.TabIndex = 6;
            this.label8.Text = "Пациент:";
            // 
            // txtFranchise
            // 
            this.txtFranchise.BackColor = System.Drawing.SystemColors.Window;
            this.txtFranchise.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtFranchise.Location = new System.Drawing.Point(502, 52);
            this.txtFranchise.Margin = new System.Windows.Forms.Padding(4);
            this.txtFranchise.Name = "txtFranchise";
            this.txtFranchise.ReadOnly = true;
            this.txtFranchise.Size = new System.Drawing.Size(115, 22);
            this.txtFranchise.TabIndex = 5;
            this.txtFranchise.TabStop = false;
            // 
            // txtPplName
            // 
            this.txtPplName.BackColor = System.Drawing.SystemColors.Window;
            this.txtPplName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtPplName.Location = new System.Drawing.Point(84, 79);
            this.txtPplName.Margin = new System.Windows.Forms.Padding(4);
            this.txtPplName.Name = "txtPplName";
            this.txtPplName.ReadOnly = true;
            this.txtPplName.Size = new System.Drawing.Size(533, 22);
            this.txtPplName.TabIndex = 3;
            this.txtPplName.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(15, 55);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 16);
            this.label11.TabIndex = 18;
            this.label11.Text = "ЛПУ:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtSearch);
            this.groupBox2.Controls.Add(this.txtBlankSer);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtLPU);
            this.groupBox2.Controls.Add(this.txtBlankNum);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.dtpDateIssued);
            this.groupBox2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(4, 152);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(625, 124);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Информация по рецепту";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.All;
            this.txtSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(320, 82);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = true;
            this.txtSearch.Size = new System.Drawing.Size(297, 22);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            // 
            // txtLPU
            // 
            this.txtLPU.ClearTextOnValidatingIfValueIsEmpty = true;
            this.txtLPU.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.StartWith;
            this.txtLPU.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtLPU.Location = new System.Drawing.Point(69, 48);
            this.txtLPU.Margin = new System.Windows.Forms.Padding(4);
            this.txtLPU.Name = "txtLPU";
            this.txtLPU.PluginMnemocode = "LPU";
            this.txtLPU.SelectNextControlAfterSelectEntity = false;
            this.txtLPU.Size = new System.Drawing.Size(548, 22);
            this.txtLPU.TabIndex = 4;
            this.txtLPU.UseEnterToOpenPlugin = true;
            this.txtLPU.UseFilterText = true;
            this.txtLPU.UseSpaceToOpenPlugin = true;
            this.txtLPU.BeforePluginShow += new System.ComponentModel.CancelEventHandler(this.txtLPU_BeforePluginShow);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label13.Location = new System.Drawing.Point(232, 84);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(81, 16);
            this.label13.TabIndex = 9;
            this.label13.Text = "Штрих-код:";
            // 
            // grdDetail
            // 
            this.grdDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDetail.DataSource = null;
            this.grdDetail.Location = new System.Drawing.Point(5, 21);
            this.grdDetail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.grdDetail.Mnemocode = "RECIPE_ITEM";
            this.grdDetail.Name = "grdDetail";
            this.grdDetail.ObjectList = null;
            this.grdDetail.Size = new System.Drawing.Size(676, 118);
            this.grdDetail.TabIndex = 20;
            this.grdDetail.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.btnRemoveGoods);
            this.groupBox3.Controls.Add(this.btnAddGoods);
            this.groupBox3.Controls.Add(this.grdDetail);
            this.groupBox3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox3.Location = new System.Drawing.Point(4, 318);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(733, 147);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Позиции рецепта";
            // 
            // btnRemoveGoods
            // 
            this.btnRemoveGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveGoods.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnRemoveGoods.Location = new System.Drawing.Point(685, 74);
            this.btnRemoveGoods.Name = "btnRemoveGoods";
            this.btnRemoveGoods.Size = new System.Drawing.Size(45, 47);
            this.btnRemoveGoods.TabIndex = 1;
            this.btnRemoveGoods.TabStop = false;
            this.btnRemoveGoods.Text = "  - \r\n(F8)";
            this.btnRemoveGoods.UseVisualStyleBackColor = true;
            this.btnRemoveGoods.Click += new System.EventHandler(this.btnRemoveGoods_Click_1);
            // 
            // btnAddGoods
            // 
            this.btnAddGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddGoods.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnAddGoods.Location = new System.Drawing.Point(685, 21);
            this.btnAddGoods.Name = "btnAddGoods";
            this.btnAddGoods.Size = new System.Drawing.Size(45, 47);
            this.btnAddGoods.TabIndex = 0;
            this.btnAddGoods.TabStop = false;
            this.btnAddGoods.Text = "  + \r\n(Ins)";
            this.btnAddGoods.UseVisualStyleBackColor = true;
            this.btnAddGoods.Click += new System.EventHandler(this.btnAddGoods_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 473);
            this.panel1.TabIndex = 22;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pbUnloadRobot);
            this.panel2.Controls.Add(this.animatedThrobber);
            this.panel2.Controls.Add(this.lblRobotUnloadState);
            this.panel2.Location = new System.Drawing.Point(4, 282);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(625, 30);
            this.panel2.TabIndex = 22;
            // 
            // pbUnloadRobot
            // 
            this.pbUnloadRobot.Location = new System.Drawing.Point(12, 3);
            this.pbUnloadRobot.Name = "pbUnloadRobot";
            this.pbUnloadRobot.Size = new System.Drawing.Size(20, 20);
            this.pbUnloadRobot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbUnloadRobot.TabIndex = 29;
            this.pbUnloadRobot.TabStop = false;
            this.pbUnloadRobot.Visible = false;
            // 
            // animatedThrobber
            // 
            this.animatedThrobber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.animatedThrobber.InnerCircleRadius = 6;
            this.animatedThrobber.Location = new System.Drawing.Point(11, 3);
            this.animatedThrobber.Name = "animatedThrobber";
            this.animatedThrobber.NumberOfSpoke = 10;
            this.animatedThrobber.OuterCircleRadius = 8;
            this.animatedThrobber.Size = new System.Drawing.Size(20, 20);
            this.animatedThrobber.SpokeThickness = 3;
            this.animatedThrobber.TabIndex = 28;
            this.animatedThrobber.TabStop = true;
            this.animatedThrobber.Visible = false;
            // 
            // lblRobotUnloadState
            // 
            this.lblRobotUnloadState.AutoSize = true;
            this.lblRobotUnloadState.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblRobotUnloadState.Location = new System.Drawing.Point(37, 5);
            this.lblRobotUnloadState.Name = "lblRobotUnloadState";
            this.lblRobotUnloadState.Size = new System.Drawing.Size(25, 16);
            this.lblRobotUnloadState.TabIndex = 27;
            this.lblRobotUnloadState.Text = "Ок";
            this.lblRobotUnloadState.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "c3_accept.ico");
            this.imageList.Images.SetKeyName(1, "c2_errors.ico");
            this.imageList.Images.SetKeyName(2, "c1-sent.ico");
            this.imageList.Images.SetKeyName(3, "c0_local.ico");
            this.imageList.Images.SetKeyName(4, "ginger.ico");
            // 
            // FrmRecipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 522);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MinimizeBox = false;
            this.Name = "FrmRecipe";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Форма ввода рецепта";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRecipe_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmRecipe_FormClosed);
            this.Load += new System.EventHandler(this.FrmRecipe_Load);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUnloadRobot)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
