/*
 * Lets the user pair goods from a store list with external codes. The upper grid (goodsItems) is
 * filled by yaroslavlBl.ListGoods, filtered by store, name and the two check boxes. The lower grid
 * (egkItems) is filled by yaroslavlGoodsLikeBl.ListEgk from the text in tbGoodsNameLike. Moving
 * through the upper grid reloads the lower one. Binding or unbinding writes through yaroslavlBl,
 * updates the current upper row in memory, repaints it and asks the host plugin form to refresh.
 * The customFilter flag lets a manual lower-grid refresh keep the user's typed filter text.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.YaroslavlPharmReference;
using ralraRex.MetaData.Core;

#endregion

namespace ralraRex.Dictionary.Client
{
    public class YaroslavlBindingForm : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used, so every RefreshForm call checks for
        /// null first.
        /// </summary>
        private readonly IPluginForm pluginForm;
        readonly YAROSLAVL_GOODS_BL yaroslavlBl = new YAROSLAVL_GOODS_BL();
        readonly YAROSLAVL_GOODS_LIKE_BL yaroslavlGoodsLikeBl = new YAROSLAVL_GOODS_LIKE_BL();
        /// <summary>
        /// Set to the upper grid's current row each time the lower grid is loaded.
        /// </summary>
        YAROSLAVL_GOODS yaroslavlPrev;
        /// <summary>
        /// Set to true only for the length of a manual lower-grid refresh. This stops the filter
        /// text from being overwritten by the current goods name; it is reset to false right after
        /// the refresh.
        /// </summary>
        private bool customFilter =false;

        /// <summary>
        /// The name is set before Create runs, so it already filters the first load of the upper
        /// grid.
        /// </summary>
        public YaroslavlBindingForm(IPluginForm form, string goodsName)
        {
            pluginForm = form;
            InitializeComponent();
            this.textBoxGoodsName.Text = goodsName;
            Create();
        }

        public YaroslavlBindingForm()
        {
            InitializeComponent();
            Create();
        }

        /// <summary>
        /// Wires the control events, then overrides some designer settings and performs the first
        /// load. The handlers work only through the grids' BindingSource, which exists only after
        /// the first DataSource assignment.
        /// </summary>
        private void Create()
        {
            textBoxGoodsName.KeyUp += TextBoxGoodsName_KeyUp;
            this.textBoxGoodsName.BorderStyle = BorderStyle.Fixed3D;
            this.textBoxGoodsName.EnterMoveNextControl = false;
            this.textBoxGoodsName.ValueRequired = false;


            this.textBoxStore.SelectButtonClick += TextBoxStore_SelectButtonClick;
            this.textBoxStore.CloseButtonClick += TextBoxStore_CloseButtonClick;
            this.textBoxStore.BorderStyle = BorderStyle.Fixed3D;
            this.textBoxStore.ValueRequired = false;
            // Replaces the designer's producer fields, so the select edit holds a store id and
            // store name.
            this.textBoxStore.DataMemberId = "ID_STORE";
            this.textBoxStore.DataMember = "NAME";


            goodsItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            goodsItems.DataGridView.MouseUp += GoodsItems_MouseUp;
            goodsItems.DataGridView.KeyUp += GoodsItems_KeyUp;
            goodsItems.DataGridView.ReadOnly = true;


            egkItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            egkItems.DataGridView.DoubleClick += EgkItems_DoubleClick;
            egkItems.DataGridView.KeyUp += EgkItems_KeyUp;
            egkItems.DataGridView.ReadOnly = true;


            // The handlers ignore their arguments, so null is passed wherever they are called
            // directly.
            ButtonRefreshGoods_Click(null, null);
        }

        private void ButtonRefreshGoods_Click(object o, EventArgs e)
        {
            // Keeps the selected row index across the reload. BindingSource is null before the
            // first data assignment, so it falls back to 0.
            var index = goodsItems.BindingSource == null ? 0 : goodsItems.BindingSource.Position;
            var c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var items = yaroslavlBl.ListGoods(textBoxStore.ValueId, checkBoxNo.Checked, checkBoxRem.Checked, this.textBoxGoodsName.Text);
                goodsItems.DataSource = items;
                // Clamps a stale index: 7 with 5 rows gives 0. An empty list makes Count - 1 equal
                // -1, so any index becomes 0.
                index = index < 0 || index > goodsItems.BindingSource.Count - 1 ? 0 : index;
                goodsItems.BindingSource.Position = index;
                // Reloads the lower grid only after repositioning, so it matches the new current
                // goods row.
                ButtonRefreshEgk_Click(null, null);
            }
            finally
            {
                Cursor.Current = c;
                // Runs even if the load throws, so focus always returns to the upper grid.
                goodsItems.Focus();
            }
        }

        private void ButtonRefreshEgk_Click(object o, EventArgs e)
        {
            // With auto-fill on and no manual refresh in progress, the filter text follows the
            // current goods name. It is cleared when there is no current row.
            if (chkAutoSetFilter.Checked && !customFilter)
            {
                if (goodsItems.BindingSource.Current != null)
                    this.tbGoodsNameLike.Text = ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).GOODS_NAME;
                else
                    this.tbGoodsNameLike.Text = string.Empty;
            }

            // With no current goods row, the lower grid is emptied without querying.
            if (goodsItems.BindingSource.Current == null ||
                goodsItems.BindingSource.Count == 0 ||
                goodsItems.BindingSource == null) { egkItems.BindingSource.Clear(); return; }


            var c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string text, symbol;
                // A single-word filter gets a trailing space appended, so "Aspirin" becomes
                // "Aspirin ". Both branches pass "%" as the symbol.
                if (!this.tbGoodsNameLike.Text.Contains(" "))
                {
                    text = this.tbGoodsNameLike.Text + " ";
                    symbol = "%";
                }
                else
                {
                    text = this.tbGoodsNameLike.Text;
                    symbol = "%";
                }

                var items = yaroslavlGoodsLikeBl.ListEgk(text, symbol);
                egkItems.DataSource = items;
                // Selects the first match after each reload.
                egkItems.BindingSource.Position = 0;
                yaroslavlPrev = (YAROSLAVL_GOODS)goodsItems.BindingSource.Current;
            }
            finally
            {
                Cursor.Current = c;
            }
        }

        private void GoodsItems_MouseUp(object o, MouseEventArgs e)
        {
            ButtonRefreshEgk_Click(null, null);
        }

        /// <summary>
        /// Keyboard shortcuts for the upper grid. Return moves focus to the lower grid, Up/Down
        /// reload the lower grid for the newly selected row, and F2, F3 and F5 match the buttons'
        /// captions.
        /// </summary>
        private void GoodsItems_KeyUp(object o, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return: egkItems.Focus(); break;
                case Keys.Up:
                case Keys.Down:
                    ButtonRefreshEgk_Click(null, null);
                    break;
                case Keys.F2: if (goodsItems.BindingSource.Current != null) ButtonBind_Click(null, null); break;
                case Keys.F3:
                    // Unbind is offered only when the row holds a positive external code.
                    if (goodsItems.BindingSource.Current != null && ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE > 0)
                        ButtonUnbind_Click(null, null);
                    break;
                case Keys.F5: ButtonRefreshGoods_Click(null, null); break;

            }
        }

        /// <summary>
        /// Return binds through the F2 path. Arrow keys are swallowed, because forwarding Up/Down
        /// would reload the very list being navigated. Every other key goes to the upper grid's
        /// handler, so F3 and F5 also work from here.
        /// </summary>
        private void EgkItems_KeyUp(object o, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return: GoodsItems_KeyUp(null, new KeyEventArgs(Keys.F2)); break;
                case Keys.Right:
                case Keys.Up:
                case Keys.Down: break;
                default: GoodsItems_KeyUp(null, e); break;
            }
        }

        /// <summary>
        /// A double-click follows the same path as Return, so it binds the selected code.
        /// </summary>
        private void EgkItems_DoubleClick(object o, EventArgs e)
        {
            EgkItems_KeyUp(null, new KeyEventArgs(Keys.Return));
        }

        /// <summary>
        /// Only Return triggers a reload; other keys just edit the name.
        /// </summary>
        private void TextBoxGoodsName_KeyUp(object o, KeyEventArgs e)
        {
            var key = e.KeyCode;
            if (key != Keys.Return) return;
            ButtonRefreshGoods_Click(null, null);
        }

        /// <summary>
        /// Needs a current row in both grids. The goods id, its previous external code and the
        /// chosen code are sent to Bind. The new code and name are then copied onto the in-memory
        /// row, so the grid shows them without a reload.
        /// </summary>
        private void ButtonBind_Click(object o, EventArgs e)
        {
            if (egkItems.BindingSource.Current == null) return;
            if (goodsItems.BindingSource.Current == null) return;
            yaroslavlBl.Bind(((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).ID_GOODS, ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE, ((YAROSLAVL_GOODS_LIKE)egkItems.BindingSource.Current).CODE);
            ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE = ((YAROSLAVL_GOODS_LIKE)egkItems.BindingSource.Current).CODE;
            ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_NAME = ((YAROSLAVL_GOODS_LIKE)egkItems.BindingSource.Current).GOODS_NAME;
            // Under the "without external code" filter, a bound row no longer fits the list. It is
            // removed and the selection returns to the first row.
            if (checkBoxNo.Checked)
            {
                goodsItems.BindingSource.RemoveCurrent();
                goodsItems.BindingSource.Position = 0;
            }
            // Repaints the grid so the external code and name changed in memory are shown.
            goodsItems.DataGridView.Invalidate();
            if (pluginForm != null)
                pluginForm.RefreshForm();
        }

        /// <summary>
        /// An external code of 0 means nothing is bound, so there is nothing to send. After UnBind
        /// the row is reset in memory to code 0 and an empty name.
        /// </summary>
        private void ButtonUnbind_Click(object o, EventArgs e)
        {
            if (goodsItems.BindingSource.Current == null) return;
            if (((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE == 0) return;
            yaroslavlBl.UnBind(((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).ID_GOODS, ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE);
            ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_CODE = 0;
            ((YAROSLAVL_GOODS)goodsItems.BindingSource.Current).EXTERNAL_NAME = string.Empty;
            goodsItems.DataGridView.Invalidate();
            if (pluginForm != null)
                pluginForm.RefreshForm();
        }

        /// <summary>
        /// Opens the store picker seeded with the current store id. A result other than OK, or no
        /// store returned, leaves the store unchanged. Errors are logged and focus returns to the
        /// upper grid. A store change alone does not reload the goods list.
        /// </summary>
        private void TextBoxStore_SelectButtonClick(object o, EventArgs e)
        {
            try
            {
                using (var wrapper = new StoreSelectWrapper())
                {
                    wrapper.IdStore = textBoxStore.ValueId;
                    if (wrapper.Show() != EChooseResult.OK) return;
                    var item = wrapper.Store;
                    if (item == null) return;
                    textBoxStore.Value = item.NAME;
                    textBoxStore.ValueId = item.ID_STORE;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                goodsItems.Focus();
            }
        }

        /// <summary>
        /// Clears the store selection, leaving ValueId at 0 for the next ListGoods call.
        /// </summary>
        private void TextBoxStore_CloseButtonClick(object o, EventArgs e)
        {
            try
            {
                textBoxStore.Value = null;
                textBoxStore.ValueId = 0;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Enter runs a manual refresh, so the typed text is used as the filter instead of the
        /// goods name.
        /// </summary>
        private void tbGoodsNameLike_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                customFilter = true;
                this.ButtonRefreshEgk_Click(null, null);
                customFilter = false;
            }
        }

        /// <summary>
        /// Does the same manual refresh as pressing Enter in the filter box.
        /// </summary>
        private void bRefreshEgk_Click(object sender, EventArgs e)
        {
            customFilter = true;
            this.ButtonRefreshEgk_Click(null, null);
            customFilter = false;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only when disposing explicitly.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxStore = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
            this.textBoxGoodsName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.labelStore = new System.Windows.Forms.Label();
            this.labelGoodsName = new System.Windows.Forms.Label();
            this.labelGoods = new System.Windows.Forms.Label();
            this.egkItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.buttonUnbind = new System.Windows.Forms.Button();
            this.buttonBind = new System.Windows.Forms.Button();
            this.labelEgk = new System.Windows.Forms.Label();
            this.checkBoxNo = new System.Windows.Forms.CheckBox();
            this.checkBoxRem = new System.Windows.Forms.CheckBox();
            this.goodsItems = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.tbGoodsNameLike = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.bRefreshEgk = new System.Windows.Forms.Button();
            this.chkAutoSetFilter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBoxStore
            // 
            this.textBoxStore.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxStore.CloseButtonShortcut = System.Windows.Forms.Keys.None;
            this.textBoxStore.DataMember = "PRODUCER_NAME";
            this.textBoxStore.DataMemberId = "ID_PRODUCER";
            this.textBoxStore.EnterMoveNextControl = true;
            this.textBoxStore.Location = new System.Drawing.Point(107, 34);
            this.textBoxStore.Name = "textBoxStore";
            this.textBoxStore.NumericOnly = false;
            this.textBoxStore.ReadOnly = true;
            this.textBoxStore.SelectButtonShortcut = System.Windows.Forms.Keys.Space;
            this.textBoxStore.Size = new System.Drawing.Size(230, 20);
            this.textBoxStore.TabIndex = 18;
            this.textBoxStore.Value = "";
            this.textBoxStore.ValueId = ((long)(0));
            // 
            // textBoxGoodsName
            // 
            this.textBoxGoodsName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxGoodsName.DataMember = "";
            this.textBoxGoodsName.EnterMoveNextControl = false;
            this.textBoxGoodsName.Location = new System.Drawing.Point(107, 9);
            this.textBoxGoodsName.Name = "textBoxGoodsName";
            this.textBoxGoodsName.NumericOnly = false;
            this.textBoxGoodsName.Size = new System.Drawing.Size(230, 20);
            this.textBoxGoodsName.TabIndex = 17;
            this.textBoxGoodsName.Value = "";
            // 
            // labelStore
            // 
            this.labelStore.Location = new System.Drawing.Point(7, 34);
            this.labelStore.Name = "labelStore";
            this.labelStore.Size = new System.Drawing.Size(100, 20);
            this.labelStore.TabIndex = 16;
            this.labelStore.Text = "Склад:";
            // 
            // labelGoodsName
            // 
            this.labelGoodsName.Location = new System.Drawing.Point(7, 9);
            this.labelGoodsName.Name = "labelGoodsName";
            this.labelGoodsName.Size = new System.Drawing.Size(100, 20);
            this.labelGoodsName.TabIndex = 15;
            this.labelGoodsName.Text = "Наименование:";
            this.labelGoodsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelGoods
            // 
            this.labelGoods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelGoods.Location = new System.Drawing.Point(7, 59);
            this.labelGoods.Name = "labelGoods";
            this.labelGoods.Size = new System.Drawing.Size(146, 15);
            this.labelGoods.TabIndex = 13;
            this.labelGoods.Text = "Справочник товаров:";
            // 
            // egkItems
            // 
            this.egkItems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.egkItems.DataSource = null;
            this.egkItems.Location = new System.Drawing.Point(9, 325);
            this.egkItems.MinimumSize = new System.Drawing.Size(0, 30);
            this.egkItems.Mnemocode = "YAROSLAVL_GOODS_LIKE";
            this.egkItems.Name = "egkItems";
            this.egkItems.ObjectList = null;
            this.egkItems.Size = new System.Drawing.Size(690, 166);
            this.egkItems.TabIndex = 15;
            this.egkItems.DoubleClick += new System.EventHandler(this.EgkItems_DoubleClick);
            // 
            // buttonUnbind
            // 
            this.buttonUnbind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUnbind.Location = new System.Drawing.Point(134, 497);
            this.buttonUnbind.Name = "buttonUnbind";
            this.buttonUnbind.Size = new System.Drawing.Size(110, 25);
            this.buttonUnbind.TabIndex = 2;
            this.buttonUnbind.Text = "Отвязать код F3";
            this.buttonUnbind.UseVisualStyleBackColor = true;
            this.buttonUnbind.Click += new System.EventHandler(this.ButtonUnbind_Click);
            // 
            // buttonBind
            // 
            this.buttonBind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonBind.Location = new System.Drawing.Point(9, 497);
            this.buttonBind.Name = "buttonBind";
            this.buttonBind.Size = new System.Drawing.Size(119, 25);
            this.buttonBind.TabIndex = 1;
            this.buttonBind.Text = "Установить код F2";
            this.buttonBind.UseVisualStyleBackColor = true;
            this.buttonBind.Click += new System.EventHandler(this.ButtonBind_Click);
            // 
            // labelEgk
            // 
            this.labelEgk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelEgk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelEgk.Location = new System.Drawing.Point(7, 304);
            this.labelEgk.Name = "labelEgk";
            this.labelEgk.Size = new System.Drawing.Size(190, 18);
            this.labelEgk.TabIndex = 12;
            this.labelEgk.Text = "Справочник внешних кодов:";
            this.labelEgk.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // checkBoxNo
            // 
            this.checkBoxNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxNo.Location = new System.Drawing.Point(343, 7);
            this.checkBoxNo.Name = "checkBoxNo";
            this.checkBoxNo.Size = new System.Drawing.Size(128, 23);
            this.checkBoxNo.TabIndex = 12;
            this.checkBoxNo.Text = "Без внешнего кода";
            this.checkBoxNo.UseVisualStyleBackColor = true;
            // 
            // checkBoxRem
            // 
            this.checkBoxRem.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxRem.Location = new System.Drawing.Point(343, 31);
            this.checkBoxRem.Name = "checkBoxRem";
            this.checkBoxRem.Size = new System.Drawing.Size(110, 23);
            this.checkBoxRem.TabIndex = 15;
            this.checkBoxRem.Text = "Только остатки";
            this.checkBoxRem.UseVisualStyleBackColor = true;
            // 
            // goodsItems
            // 
            this.goodsItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.goodsItems.DataSource = null;
            this.goodsItems.Location = new System.Drawing.Point(9, 77);
            this.goodsItems.MinimumSize = new System.Drawing.Size(0, 30);
            this.goodsItems.Mnemocode = "YAROSLAVL_GOODS";
            this.goodsItems.Name = "goodsItems";
            this.goodsItems.ObjectList = null;
            this.goodsItems.Size = new System.Drawing.Size(690, 198);
            this.goodsItems.TabIndex = 19;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(476, 34);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(95, 25);
            this.buttonRefresh.TabIndex = 20;
            this.buttonRefresh.Text = "Обновить F5";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.ButtonRefreshGoods_Click);
            // 
            // tbGoodsNameLike
            // 
            this.tbGoodsNameLike.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbGoodsNameLike.BackColor = System.Drawing.SystemColors.Window;
            this.tbGoodsNameLike.DataMember = "";
            this.tbGoodsNameLike.EnterMoveNextControl = false;
            this.tbGoodsNameLike.Location = new System.Drawing.Point(107, 281);
            this.tbGoodsNameLike.Name = "tbGoodsNameLike";
            this.tbGoodsNameLike.NumericOnly = false;
            this.tbGoodsNameLike.Size = new System.Drawing.Size(346, 20);
            this.tbGoodsNameLike.TabIndex = 22;
            this.tbGoodsNameLike.Value = "";
            this.tbGoodsNameLike.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbGoodsNameLike_KeyDown);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(7, 280);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.TabIndex = 21;
            this.label1.Text = "Наименование:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bRefreshEgk
            // 
            this.bRefreshEgk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bRefreshEgk.Location = new System.Drawing.Point(476, 278);
            this.bRefreshEgk.Name = "bRefreshEgk";
            this.bRefreshEgk.Size = new System.Drawing.Size(95, 25);
            this.bRefreshEgk.TabIndex = 23;
            this.bRefreshEgk.Text = "Обновить";
            this.bRefreshEgk.UseVisualStyleBackColor = true;
            this.bRefreshEgk.Click += new System.EventHandler(this.bRefreshEgk_Click);
            // 
            // chkAutoSetFilter
            // 
            this.chkAutoSetFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAutoSetFilter.AutoSize = true;
            this.chkAutoSetFilter.Checked = true;
            this.chkAutoSetFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoSetFilter.Location = new System.Drawing.Point(203, 307);
            this.chkAutoSetFilter.Name = "chkAutoSetFilter";
            this.chkAutoSetFilter.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkAutoSetFilter.Size = new System.Drawing.Size(248, 17);
            this.chkAutoSetFilter.TabIndex = 24;
            this.chkAutoSetFilter.Text = "Автоматически подставлять наименование";
            this.chkAutoSetFilter.UseVisualStyleBackColor = true;
            // 
            // YaroslavlBindingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(706, 528);
            this.Controls.Add(this.chkAutoSetFilter);
            this.Controls.Add(this.bRefreshEgk);
            this.Controls.Add(this.tbGoodsNameLike);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.egkItems);
            this.Controls.Add(this.goodsItems);
            this.Controls.Add(this.labelEgk);
            this.Controls.Add(this.buttonBind);
            this.Controls.Add(this.checkBoxRem);
            this.Controls.Add(this.buttonUnbind);
            this.Controls.Add(this.textBoxStore);
            this.Controls.Add(this.checkBoxNo);
            this.Controls.Add(this.textBoxGoodsName);
            this.Controls.Add(this.labelStore);
            this.Controls.Add(this.labelGoodsName);
            this.Controls.Add(this.labelGoods);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(585, 400);
            this.Name = "YaroslavlBindingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Связь с кодами ЕГК";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components;
        private Label labelEgk;
        /// <summary>
        /// Lower grid of external codes, bound by Mnemocode to YAROSLAVL_GOODS_LIKE rows.
        /// </summary>
        private MetaData.Core.MetaGe.TableEditorControl egkItems;
        private CheckBox checkBoxNo;
        private CheckBox checkBoxRem;
        private Button buttonUnbind;
        private Button buttonBind;
        private Label labelGoods;
        private Label labelGoodsName;
        private Label labelStore;
        private ralraRex.Controls.NewControls.ralraRexTextEdit textBoxGoodsName;
        private ralraRex.Controls.NewControls.ralraRexSelectEdit textBoxStore;
        /// <summary>
        /// Upper grid of goods, bound by Mnemocode to YAROSLAVL_GOODS rows; its current row drives
        /// the lower grid.
        /// </summary>
        private MetaData.Core.MetaGe.TableEditorControl goodsItems;
        private Button buttonRefresh;
        private ralraRex.Controls.NewControls.ralraRexTextEdit tbGoodsNameLike;
        private Label label1;
        private Button bRefreshEgk;
        private CheckBox chkAutoSetFilter;
    }
}
