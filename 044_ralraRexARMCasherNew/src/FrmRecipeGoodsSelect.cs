/*
 * A dialog for choosing a goods lot to add to a recipe. The search text is classified by
 * StringTypeDetector as a name, a barcode or all. CommandRefreshForm then loads the matching
 * recipe goods into the upper grid through RECIPE_BL. Each change of the upper grid's current row
 * reloads the lower grid with lots for that goods. Enter closes the dialog with OK unless the
 * search text changed since the last refresh or the lot is view-only. After OK, callers read
 * RecipeDetail, which copies the chosen goods' fields into the selected lot.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;
using ralraRex.CommonEx.Controls;
using ralraRex.ARMCasher_CALROREX.BusinessLogic;
using ralraRex.ARMCasherNew.Forms.GridFormatter;
using ralraRex.ARMCasherNew.Properties;

namespace ralraRex.ARMCasherNew
{
	public class FrmRecipeGoodsSelect : BaseFocusedForm
	{
		/// <summary>
		/// Set by every text change in the search box and cleared by Refresh(bool); while it is
		/// true, Enter reruns the search instead of accepting a row, so the first Enter after
		/// typing searches and the next one selects.
		/// </summary>
		private bool _applyFilter;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shared by the goods query in CommandRefreshForm and the lot query in
		/// bsGoodsLpu_CurrentChanged.
		/// </summary>
		private readonly ARMCasher_CALROREX.BusinessLogic.RECIPE_BL _recipeBl = new ARMCasher_CALROREX.BusinessLogic.RECIPE_BL();


		public FrmRecipeGoodsSelect()
		{
			InitializeComponent();

			InitGridGoodsLpu();
			InitGridLots();
		}

		/// <summary>
		/// Null whenever the lower grid's data source is not a List of RECIPE_ITEM, for example
		/// after an empty search cleared it.
		/// </summary>
		public System.Collections.Generic.List<ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM> List
        {
            get { return grdLots.DataSource as System.Collections.Generic.List<ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM>; }
        }

		public ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM RecipeDetail
		{
			get
			{
                // Both grids need a current row; if either is missing the property returns null.
                ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM item = grdLots.BindingSource.Current as ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM;
                ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_GOODS lpuGoods = grdGoodsLpu.BindingSource.Current as ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_GOODS;

                if (item == null || lpuGoods == null)
                {
                    return null;
                }
				
				// The lot object bound to the lower grid is changed in place, so each read also
				// changes the shown row and resets QUANTITY to 1.
				item.GOODS_NAME_LPU = lpuGoods.GOODS_NAME;
				item.ID_GOODS_LPU = lpuGoods.ID_GOODS;
				item.C_MNN = lpuGoods.C_MNN;
                item.QUANTITY = 1;

				return item;
			}
		}

		/// <summary>
		/// Unlike RecipeDetail, returns the current lot without changing it, and returns null when
		/// nothing is bound or no row is positioned.
		/// </summary>
		public ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM CurrentRecipeItem
		{
			get
			{
                var gridLots = grdLots;
                if (gridLots != null && gridLots.BindingSource.DataSource != null
                    && gridLots.BindingSource.Position != -1
                    && gridLots.BindingSource.Current != null)
					return (gridLots.BindingSource.Current as ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM);

				return null;
			}
		}

		public string Mask
		{
			get { return txtSearch.Text; }
			set { txtSearch.Text = value; }
		}

		private void InitGridLots()
        {
			// Detached again in OnClosed.
			grdLots.DataGridView.CellFormatting += GridCellFormatter.FormRecipeGoodsSelectCellFormatting;
		}

		private void InitGridGoodsLpu()
		{
			grdGoodsLpu.BindingSource.CurrentChanged += bsGoodsLpu_CurrentChanged;
		}

        //По выбранному наименованию в верхней таблице получаем варианты в нижней таблице
        private void bsGoodsLpu_CurrentChanged(object sender, EventArgs e)
		{
            // With no current goods row the lower grid keeps whatever lots it showed before.
            ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_GOODS goodsLpu = grdGoodsLpu.BindingSource.Current as ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_GOODS;
            if (goodsLpu == null)
            {
                return;
            }

			string barcode = null;
			// For a barcode mask the lot query is narrowed to that code, so a scanned barcode
			// lists only lots carrying it under the chosen goods.
			if (StringTypeDetector.GetStringType(this.Mask) == StringType.Barcode)
			{
				barcode = this.Mask.Trim();
			}

			grdLots.BindingSource.DataSource = this._recipeBl.GetRecipeDetailList(AppConfigManager.IdCashRegister,
				goodsLpu.ID_GOODS, goodsLpu.C_MNN, barcode, FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY);
        }
    
		private void Enter()
		{
			if (_applyFilter)
			{
				this.Refresh();
                return;
            }

            ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM item = grdLots.BindingSource.Current as ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM;

			// Enter with no goods row or no lot row does nothing.
			if (grdGoodsLpu.BindingSource.Current != null && item != null)
			{
				// A view-only lot shows a message and returns focus to the search box with its
				// text selected; the dialog stays open.
				if (CheckRecipeGoodsOnlyView(item))
				{
					txtSearch.SelectAll();
					txtSearch.Focus();
				}
				else
				{
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
				}
			}
		}

		internal bool CheckRecipeGoodsOnlyView()
		{
			return CheckRecipeGoodsOnlyView(CurrentRecipeItem);
        }

        /// <summary>
        /// Проверка на только просмотр товара из рецепта
        /// Товар доступен для просмотра, но не для активных операций,кроме перемещения на активный объект учета
        /// </summary>
        /// <param name="recipeItem">Строка из рецепта</param>
        /// <returns>True - только просмотр, False - обычный режим</returns>
        public static bool CheckRecipeGoodsOnlyView(ARMCasher_CALROREX.BusinessObjects.RECIPE_ITEM recipeItem)
		{
			// A null item counts as normal mode, so the parameterless overload returns false when
			// no lot row is current.
			if (recipeItem != null && recipeItem.ONLY_VIEW == true)
			{
				string message = string.Format(Properties.Resources.MoveGoodOnOtherStore, recipeItem.GOODS_NAME);
				UtilsArm.ShowMessageInformationOK(message);
				return true;
			}

			return false;
		}

		private void CommandRefreshForm()
		{
			var type = StringTypeDetector.GetStringType(this.Mask);
			switch (type)
			{
                case StringType.Name:
                        // Worked example: mask "asp*in" becomes "%asp%in%" with substring search
                        // checked, or "asp%in%" as a prefix match without it.
                        string maskValue = (this.checkFindSub.Checked ? "%" : "") + this.Mask.Replace("*", "%") + "%";
                        System.Collections.Generic.List<ralraRex.ARMCasher_CALROREX.BusinessObjects.RECIPE_GOODS> goodsList = null;

                        goodsList = this._recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, maskValue, null, null, FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY,
                            true);
                        grdGoodsLpu.DataSource = goodsList;
                        break;
                case StringType.Barcode:
					// A barcode mask keeps '*' as a wildcard but gets no trailing '%', so the code
					// must match to its end.
					var goodsLpuList = this._recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, null, 
						this.Mask.Replace("*", "%"), null, FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY,
						true);
					grdGoodsLpu.DataSource = goodsLpuList;

					break;
				// No name or barcode filter: all recipe goods for the company are listed.
				case StringType.All:
					var goodsLpu = this._recipeBl.GetRecipeGoodsList(AppConfigManager.IdCashRegister, null, null, null,
						FrmRecipe.RecipeManager.Peoples.ID_SCOMPANY,
						true);
					grdGoodsLpu.DataSource = goodsLpu;
					break;
			}

			// An empty goods result clears the lot grid; otherwise the lot grid is moved to its
			// first row.
			if (grdGoodsLpu.BindingSource.List == null || grdGoodsLpu.BindingSource.List.Count == 0)
			{
				grdLots.DataSource = null;
			}
			else
			{
				grdLots.BindingSource.Position = 0;
			}
		}

		private void txtSearch_TextChanged(object sender, EventArgs e)
		{
			_applyFilter = true;
		}

		/// <summary>
		/// Runs the search, then clears the filter flag so the following Enter accepts a row.
		/// </summary>
		public void Refresh(bool fillExternalBarcode)
		{
			this.CommandRefreshForm();
			_applyFilter = false;
		}

		/// <summary>
		/// Hides Control.Refresh only for calls made through this type; a caller holding the form
		/// as a Control gets the base repaint instead of a search.
		/// </summary>
		public new void Refresh()
		{
			this.Refresh(false);
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			switch (keyData)
			{
				case System.Windows.Forms.Keys.Return:
					Enter();
					return true;
				case System.Windows.Forms.Keys.Tab:
					// Tab switches focus between the two grids.
					SetFocusedControl(_focusedControl == grdGoodsLpu ? grdLots : grdGoodsLpu);
					return true;
				case System.Windows.Forms.Keys.Escape:
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					return true;
				case System.Windows.Forms.Keys.Left:
				case System.Windows.Forms.Keys.Right:
				default:
					{
						// A key pressed outside the search box moves focus there and is reposted
						// to it, so typing on a grid goes into the search text.
						if (msg.HWnd != this.txtSearch.Handle)
						{
							this.txtSearch.Focus();
							PostMessage(this.txtSearch.Handle, msg.Msg, msg.WParam, msg.LParam);
						}

						return base.ProcessCmdKey(ref msg, keyData);
					}
				case System.Windows.Forms.Keys.PageUp:
				case System.Windows.Forms.Keys.PageDown:
				case System.Windows.Forms.Keys.Up:
				case System.Windows.Forms.Keys.Down:
					// Paging and arrow keys go to the focused grid so its row can be moved while
					// the search box is active.
					return PostMessageToFocusedControl(msg);
			}
		}

		private void FrmRecipeGoodsSelect_Load(object sender, EventArgs e)
		{
            // The initial search runs on load with whatever mask is set before the form is shown.
            SetFocusedControl(grdGoodsLpu); 
			this.Refresh();
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			this.Refresh(false);
		}

		private void txtSearch_OnDataReceived(ralraRex.CommonEx.Controls.ScannerDataReceivedEventArgs e)
		{
			// Scanner input is handled like pressing Enter.
			Enter();
		}

        /// <summary>
		/// Поиск товара по штрихкоду
		/// </summary>
		/// <param name="barcode">Штрихкод</param>
		/// <returns>Удалось найти или нет. true - нашли, false - не нашли</returns>
		public bool SearchBarcode(string barcode)
		{
			// Returns false without searching when the barcode is null or empty.
			if (string.IsNullOrEmpty(barcode))
			{
				return false;
			}

			this.Mask = barcode;
			// Calls CommandRefreshForm directly, so unlike Refresh it leaves the filter flag as it
			// is.
			this.CommandRefreshForm();

			// True only when exactly one lot ends up in the lower grid; zero or several lots give
			// false.
			return this.grdLots.BindingSource.Count == 1;
		}

        protected override void OnClosed(EventArgs e)
		{
			this.grdLots.DataGridView.CellFormatting -= GridCellFormatter.FormRecipeGoodsSelectCellFormatting;
			base.OnClosed(e);
		}

		#region dispose code

		protected override void Dispose(bool disposing)
		{
			if (disposing
				&& this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.grdGoodsLpu = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.groupBox2 = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.grdLots = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.checkFindSub = new ralraRex.ARMCommon.Controls.ARMCheckBox();
            this.buttonRefresh = new ralraRex.ARMCommon.Controls.ARMButton();
            this.gpbSearch = new ralraRex.ARMCommon.Controls.ARMGroupBox();
            this.txtSearch = new ralraRex.ARMCommon.Controls.ARMBarcodeTextBox();
            this.armStatusBar1 = new ralraRex.ARMCasherNew.Controls.ARMStatusBar();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gpbSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.grdGoodsLpu);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox1.Location = new System.Drawing.Point(12, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(837, 218);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Товар в рецепте";
            // 
            // grdGoodsLpu
            // 
            this.grdGoodsLpu.ApplyMarginSortByDefault = false;
            this.grdGoodsLpu.DataSource = null;
            this.grdGoodsLpu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdGoodsLpu.Location = new System.Drawing.Point(6, 19);
            this.grdGoodsLpu.Mnemocode = "RECIPE_GOODS";
            this.grdGoodsLpu.Name = "grdGoodsLpu";
            this.grdGoodsLpu.ObjectList = null;
            this.grdGoodsLpu.SearchingEnabled = false;
            this.grdGoodsLpu.Size = new System.Drawing.Size(825, 193);
            this.grdGoodsLpu.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.grdLots);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox2.Location = new System.Drawing.Point(12, 277);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox2.Size = new System.Drawing.Size(837, 252);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Товар в чеке";
            // 
            // grdLots
            // 
            this.grdLots.ApplyMarginSortByDefault = false;
            this.grdLots.DataSource = null;
            this.grdLots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLots.Location = new System.Drawing.Point(6, 19);
            this.grdLots.Mnemocode = "RECIPE_ITEM_LOTS";
            this.grdLots.Name = "grdLots";
            this.grdLots.ObjectList = null;
            this.grdLots.SearchingEnabled = false;
            this.grdLots.Size = new System.Drawing.Size(825, 227);
            this.grdLots.TabIndex = 0;
            // 
            // checkFindSub
            // 
            this.checkFindSub.AutoSize = true;
            this.checkFindSub.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkFindSub.Location = new System.Drawing.Point(452, 22);
            this.checkFindSub.Name = "checkFindSub";
            this.checkFindSub.Size = new System.Drawing.Size(158, 20);
            this.checkFindSub.TabIndex = 6;
            this.checkFindSub.Text = "Поиск по подстроке";
            this.checkFindSub.UseVisualStyleBackColor = true;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRefresh.Image = global::ralraRex.ARMCasherNew.Properties.Resources.mn16_refresh;
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(315, 19);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(131, 24);
            this.buttonRefresh.TabIndex = 5;
            this.buttonRefresh.Text = "Обновить F5";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // gpbSearch
            // 
            this.gpbSearch.Controls.Add(this.txtSearch);
            this.gpbSearch.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.gpbSearch.Location = new System.Drawing.Point(12, 6);
            this.gpbSearch.Name = "gpbSearch";
            this.gpbSearch.Size = new System.Drawing.Size(297, 41);
            this.gpbSearch.TabIndex = 4;
            this.gpbSearch.TabStop = false;
            this.gpbSearch.Text = "Поиск";
            // 
            // txtSearch
            // 
            this.txtSearch.AutoValidating = false;
            this.txtSearch.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.DataMatrix;
            this.txtSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtSearch.Location = new System.Drawing.Point(9, 16);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.SendDataRecivedOnEnter = false;
            this.txtSearch.Size = new System.Drawing.Size(282, 20);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.UseBarcodeValidation = false;
            this.txtSearch.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.txtSearch_OnDataReceived);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
            // 
            // armStatusBar1
            // 
            this.armStatusBar1.Location = new System.Drawing.Point(0, 486);
            this.armStatusBar1.Name = "armStatusBar1";
            this.armStatusBar1.Size = new System.Drawing.Size(861, 24);
            this.armStatusBar1.TabIndex = 8;
            // 
            // FrmRecipeGoodsSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(861, 553);
            this.Controls.Add(this.armStatusBar1);
            this.Controls.Add(this.checkFindSub);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.gpbSearch);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmRecipeGoodsSelect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Подбор товара в рецепт";
            this.Load += new System.EventHandler(this.FrmRecipeGoodsSelect_Load);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.gpbSearch, 0);
            this.Controls.SetChildIndex(this.buttonRefresh, 0);
            this.Controls.SetChildIndex(this.checkFindSub, 0);
            this.Controls.SetChildIndex(this.armStatusBar1, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gpbSearch.ResumeLayout(false);
            this.gpbSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private ralraRex.ARMCommon.Controls.ARMGroupBox groupBox1;
		/// <summary>
		/// Upper grid listing recipe goods found by the search.
		/// </summary>
		private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdGoodsLpu;
        private ralraRex.ARMCommon.Controls.ARMGroupBox groupBox2;
        /// <summary>
        /// Lower grid listing lots for the current goods row; its current row is what Enter
        /// accepts.
        /// </summary>
        private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl grdLots;
        private ralraRex.ARMCommon.Controls.ARMCheckBox checkFindSub;
        private ralraRex.ARMCommon.Controls.ARMButton buttonRefresh;
        private ralraRex.ARMCommon.Controls.ARMGroupBox gpbSearch;
        private ralraRex.ARMCommon.Controls.ARMBarcodeTextBox txtSearch;
        private ralraRex.ARMCasherNew.Controls.ARMStatusBar armStatusBar1;
    }
}
