/*
 * A Windows Forms dialog that links goods records to pharmaceutical code entries. The upper grid
 * lists goods from farm_binding_bl, filtered by store, name text and two checkboxes. Moving
 * through that grid reloads the lower grid with candidate patterns, searched by the selected goods
 * name or by text typed into the filter box. Binding or unbinding calls the business layer,
 * patches the current goods row in place and asks the optional host plugin form to refresh.
 * Keyboard handlers send Enter, F2, F3 and F5 from either grid to the same bind, unbind and
 * refresh methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Controls.NewControls;

namespace ralraRex.Dictionary.Client
{
   /// <summary>
   ///  Форма настройки связи с фармкодами
   /// </summary>
   public class FarmBindingForm : Form
   {
      private IPluginForm pluginForm;

      /// <summary>
      /// Used only by the load button.
      /// </summary>
      FarmImporter importer = new FarmImporter();

      FARM_BINDING_BL farm_binding_bl = new FARM_BINDING_BL();
      FARM_PATTERN_BL farm_pattern_bl = new FARM_PATTERN_BL();
      /// <summary>
      /// Goods row that the candidate grid was last loaded for; it is set after each successful
      /// candidate reload.
      /// </summary>
      FARM_BINDING farm_binding_prev;
      /// <summary>
      /// True only while a manual candidate reload runs, so the filter box is not overwritten with
      /// the goods name and the typed text is kept.
      /// </summary>
      bool customFilter = false;

      private IContainer components;
      private Label labelFarm;
      private TableEditorControl farmItems;
      private CheckBox checkNo;
      private CheckBox checkRem;
      private Button buttonUnbind;
      private Button buttonBind;
      private Label labelGoods;
      private Label labelGoodsName;
      private Label labelStore;
      private ralraRexTextEdit textGoods;
      private ralraRexSelectEdit textStore;
      private TableEditorControl goodsItems;
      private Button buttonRefresh;
      private Button buttonLoad;
      private CheckBox chkAutoSetFilter;
      private Button bRefreshFarm;
      private ralraRexTextEdit tbGoodsNameLike;
      private Label label1;

      /// <summary>
      /// The name filter is filled before Create runs, so the first goods query already uses it;
      /// the host form is refreshed after each bind or unbind.
      /// </summary>
      public FarmBindingForm(IPluginForm form, string goodsName)
      {
         InitializeComponent();

         textGoods.Text = goodsName;
         pluginForm = form;

         Create();
      }

      /// <summary>
      /// Without a host form, bind and unbind skip the host refresh.
      /// </summary>
      public FarmBindingForm()
      {
         InitializeComponent();

         Create();
      }


      /// <summary>
      /// Wires handlers and grid options, and points the store box at the store columns in place of
      /// the designer's values, then loads both grids once.
      /// </summary>
      private void Create()
      {
         textGoods.KeyUp += TextBoxGoodsName_KeyUp;
         textGoods.BorderStyle = BorderStyle.Fixed3D;
         textGoods.EnterMoveNextControl = false;
         textGoods.ValueRequired = false;

         textStore.SelectButtonClick += new EventHandler(TextBoxStore_SelectButtonClick);
         textStore.CloseButtonClick += new EventHandler(TextBoxStore_CloseButtonClick);
         textStore.BorderStyle = BorderStyle.Fixed3D;
         textStore.ValueRequired = false;
         textStore.DataMemberId = "ID_STORE";
         textStore.DataMember = "NAME";

         goodsItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         goodsItems.DataGridView.MouseUp += GoodsItems_MouseUp;
         goodsItems.DataGridView.KeyUp += GoodsItems_KeyUp;
         goodsItems.DataGridView.ReadOnly = true;

         farmItems.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         farmItems.DataGridView.DoubleClick += FarmItems_DoubleClick;
         farmItems.DataGridView.KeyUp += FarmItems_KeyUp;
         farmItems.DataGridView.ReadOnly = true;

         // The first goods load also fills the candidate grid, because ButtonRefreshGoods_Click
         // calls ButtonRefreshFarm_Click.
         ButtonRefreshGoods_Click(null, null);
      }


      private void ButtonRefreshGoods_Click(object o, EventArgs e)
      {
         // Keeps the selected row so it can be restored after the reload; it is 0 when no list has
         // been bound yet.
         var pos = goodsItems.BindingSource == null ? 0 : goodsItems.BindingSource.Position;

         Cursor tmp = Cursor.Current;
         Cursor.Current = Cursors.WaitCursor;

         try
         {
            // When no store is chosen, the store id is 0, the value the clear button sets.
            var list = farm_binding_bl.ListGoods(textStore.ValueId, checkNo.Checked, checkRem.Checked, textGoods.Text);
            goodsItems.DataSource = list;

            // Clamps the old position to the new row count: with 3 rows and an old position of 5,
            // it falls back to 0.
            pos = (pos < 0 || pos > goodsItems.BindingSource.Count - 1) ? 0 : pos;
            goodsItems.BindingSource.Position = pos;

            // The candidate grid depends on the current goods row, so it is reloaded after every
            // goods reload.
            ButtonRefreshFarm_Click(null, null);
         }
         finally
         {
            Cursor.Current = tmp;
            goodsItems.Focus();
         }
      }


      /// <summary>
      /// Builds the search strings for the candidate grid from the selected goods row and the
      /// filter box, then reloads that grid.
      /// </summary>
      private void ButtonRefreshFarm_Click(object o, EventArgs e)
      {
         // With auto-fill on, each change of goods row replaces the filter text with that row's
         // name, unless a manual reload has set customFilter.
         if (chkAutoSetFilter.Checked && !customFilter)
         {
            if (goodsItems.BindingSource.Current != null)
            {
               tbGoodsNameLike.Text = ((FARM_BINDING)goodsItems.BindingSource.Current).GOODS_NAME;
            }
            else
               tbGoodsNameLike.Text = string.Empty;
         }

         // With no goods row selected, the candidate grid is emptied and farm_binding_prev keeps
         // its old value.
         if (goodsItems.BindingSource.Current == null)
         {
            farmItems.BindingSource.Clear();
            return;
         }

         Cursor tmp = Cursor.Current;
         Cursor.Current = Cursors.WaitCursor;

         try
         {
             string likeString;
             string charString;
             
             // An empty filter passes the whole goods name with an empty second argument. A single
             // word gets a trailing space, so "aspirin" becomes "aspirin " with "%". Text that
             // already holds a space is passed unchanged with "%".
             if (string.IsNullOrEmpty(tbGoodsNameLike.Text))
             {
                 likeString = ((FARM_BINDING)goodsItems.BindingSource.Current).GOODS_NAME;
                 charString = string.Empty;
             }
             else
             {
                 if (!tbGoodsNameLike.Text.Contains(" "))
                 {
                     likeString = tbGoodsNameLike.Text + " ";
                     charString = "%";
                 }
                 else
                 {
                     likeString = tbGoodsNameLike.Text;
                     charString = "%";
                 }
             }



            var list = farm_pattern_bl.ListFarm(likeString, charString);
            farmItems.DataSource = list;
            // Selects the first candidate, so Enter or F2 can bind it without a click.
            farmItems.BindingSource.Position = 0;
            farm_binding_prev = (FARM_BINDING)goodsItems.BindingSource.Current;
         }
         finally
         {
            Cursor.Current = tmp;
         }
      }


      /// <summary>
      /// A mouse click on the goods grid reloads the candidates for the row now selected.
      /// </summary>
      private void GoodsItems_MouseUp(object o, MouseEventArgs e)
      {
         ButtonRefreshFarm_Click(null, null);
      }


      /// <summary>
      /// Key map shared by both grids: arrows reload candidates, Enter moves focus to the candidate
      /// grid, F2 binds, F3 unbinds, F5 reloads everything.
      /// </summary>
      private void GoodsItems_KeyUp(object o, KeyEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Up:
            case Keys.Down:
               ButtonRefreshFarm_Click(null, null);
               break;
            case Keys.Return:
               farmItems.Focus();
               break;
            case Keys.Right:
               break;
            case Keys.F2:
               if (goodsItems.BindingSource.Current != null)
               {
                  ButtonBind_Click(null, null);
               }
               break;
            case Keys.F3:
               if (goodsItems.BindingSource.Current == null)
               {
                  break;
               }
               // A row with ID_FARM of 0 or less has no code to remove.
               if (((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM <= 0)
               {
                  break;
               }
               ButtonUnbind_Click(null, null);
               break;
            case Keys.F5:
               ButtonRefreshGoods_Click(null, null);
               break;
         }
      }


      /// <summary>
      /// In the candidate grid, arrows only move the selection. Enter is turned into F2, so it
      /// binds the selected candidate. Other keys go to the goods handler, so F3 and F5 work from
      /// either grid.
      /// </summary>
      private void FarmItems_KeyUp(object o, KeyEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Up:
            case Keys.Down:
               break;
            case Keys.Return:
               GoodsItems_KeyUp(null, new KeyEventArgs(Keys.F2));
               break;
            default:
               GoodsItems_KeyUp(null, e);
               break;
         }
      }


      /// <summary>
      /// A double-click binds the selected candidate through the same Enter path.
      /// </summary>
      private void FarmItems_DoubleClick(object o, EventArgs e)
      {
         FarmItems_KeyUp(null, new KeyEventArgs(Keys.Return));
      }

      private void TextBoxGoodsName_KeyUp(object o, KeyEventArgs e)
      {
         switch (e.KeyCode)
         {
            case Keys.Return:
               ButtonRefreshGoods_Click(null, null);
               break;
         }
      }


      /// <summary>
      /// Needs a selected row in both grids. The goods row's current ID_FARM is passed as the old
      /// code and the candidate's ID_FARM as the new one, then the row is updated locally instead
      /// of reloading the list.
      /// </summary>
      private void ButtonBind_Click(object o, EventArgs e)
      {
         if (farmItems.BindingSource.Current == null)
         {
            return;
         }
         if (goodsItems.BindingSource.Current == null)
         {
            return;
         }

         farm_binding_bl.Bind(
            ((FARM_BINDING)goodsItems.BindingSource.Current).ID_GOODS,
            ((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM,
            ((FARM_PATTERN)farmItems.BindingSource.Current).ID_FARM
            );

         ((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM = ((FARM_PATTERN)farmItems.BindingSource.Current).ID_FARM;
         ((FARM_BINDING)goodsItems.BindingSource.Current).FARM_NAME = ((FARM_PATTERN)farmItems.BindingSource.Current).DRUG_NAME;

         // When only goods without a code are listed, the newly bound row no longer matches the
         // filter, so it is removed and the selection returns to the first row.
         if (checkNo.Checked)
         {
            goodsItems.BindingSource.RemoveCurrent();
            goodsItems.BindingSource.Position = 0;
         }
         // Repaints the grid so the changed code and name show without rebinding.
         goodsItems.DataGridView.Invalidate();
         if (pluginForm != null)
         {
            pluginForm.RefreshForm();
         }
      }



      /// <summary>
      /// Does nothing for a row whose ID_FARM is 0. Otherwise it removes the link in the business
      /// layer and clears the code and name on the row locally.
      /// </summary>
      private void ButtonUnbind_Click(object o, EventArgs e)
      {
         if (goodsItems.BindingSource.Current == null)
         {
            return;
         }
         if (((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM == 0)
         {
            return;
         }


         farm_binding_bl.UnBind(
            ((FARM_BINDING)goodsItems.BindingSource.Current).ID_GOODS,
            ((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM
            );

         ((FARM_BINDING)goodsItems.BindingSource.Current).ID_FARM = 0;
         ((FARM_BINDING)goodsItems.BindingSource.Current).FARM_NAME = string.Empty;

         goodsItems.DataGridView.Invalidate();
         if (pluginForm != null)
         {
            pluginForm.RefreshForm();
         }
      }

      /// <summary>
      ///  Открыть справочник складов для того, чтобы фильтровать записи по выбранному складу
      /// </summary>
      private void TextBoxStore_SelectButtonClick(object o, EventArgs e)
      {
         try
         {
            // The chooser opens with the current store preselected, and the box changes only on OK
            // with a store returned. The goods list is not reloaded here; F5 or the refresh button
            // applies the new store.
            using (var wrapper = new StoreSelectWrapper())
            {
               wrapper.IdStore = textStore.ValueId;
               if (wrapper.Show() == EChooseResult.OK)
               {
                  STORE store = wrapper.Store;
                  if (store != null)
                  {
                     textStore.Value = store.NAME;
                     textStore.ValueId = store.ID_STORE;
                  }
               }
            }
         }
         catch (Exception ex)
         {
            // Errors from the chooser are logged, not shown, and focus returns to the goods grid
            // either way.
            Logger.Exception(ex);
         }
         finally
         {
            goodsItems.Focus();
         }
      }

      /// <summary>
      /// Очистить выбранный склад и отфильтровать записи по всем складам одновременно
      /// </summary>
      private void TextBoxStore_CloseButtonClick(object o, EventArgs e)
      {
         try
         {
            // Value and id are cleared together, so the next goods reload passes id 0.
            textStore.Value = null;
            textStore.ValueId = 0;
         }
         catch (Exception ex)
         {
            Logger.Exception(ex);
         }
      }

      private void ButtonLoad_Click(object sender, EventArgs e)
      {
         this.importer.LoadData();
      }

      /// <summary>
      /// Enter in the filter box reloads the candidates with the typed text, skipping auto-fill for
      /// that one call only.
      /// </summary>
      private void tbGoodsNameLike_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyData == Keys.Return)
         {
            customFilter = true;
            ButtonRefreshFarm_Click(null, null);
            customFilter = false;
         }
      }

      /// <summary>
      /// Does the same as Enter in the filter box.
      /// </summary>
      private void bRefreshFarm_Click(object sender, EventArgs e)
      {
         customFilter = true;
         ButtonRefreshFarm_Click(null, null);
         customFilter = false;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout; the store box's DataMember and DataMemberId set here are replaced in
      /// Create.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new Container();
         this.textStore = new ralraRexSelectEdit(this.components);
         this.textGoods = new ralraRexTextEdit(this.components);
         this.labelStore = new Label();
         this.labelGoodsName = new Label();
         this.labelGoods = new Label();
         this.farmItems = new TableEditorControl();
         this.buttonUnbind = new Button();
         this.buttonBind = new Button();
         this.labelFarm = new Label();
         this.checkNo = new CheckBox();
         this.checkRem = new CheckBox();
         this.goodsItems = new TableEditorControl();
         this.buttonRefresh = new Button();
         this.buttonLoad = new Button();
         this.chkAutoSetFilter = new CheckBox();
         this.bRefreshFarm = new Button();
         this.tbGoodsNameLike = new ralraRexTextEdit(this.components);
         this.label1 = new Label();
         this.SuspendLayout();
         // 
         // textStore
         // 
         this.textStore.BackColor = SystemColors.Window;
         this.textStore.CloseButtonShortcut = Keys.None;
         this.textStore.DataMember = "PRODUCER_NAME";
         this.textStore.DataMemberId = "ID_PRODUCER";
         this.textStore.EnterMoveNextControl = true;
         this.textStore.Location = new Point(107, 34);
         this.textStore.Name = "textStore";
         this.textStore.NumericOnly = false;
         this.textStore.ReadOnly = true;
         this.textStore.SelectButtonShortcut = Keys.Space;
         this.textStore.Size = new Size(230, 20);
         this.textStore.TabIndex = 18;
         this.textStore.Value = "";
         this.textStore.ValueId = 0;
         // 
         // textGoods
         // 
         this.textGoods.BackColor = SystemColors.Window;
         this.textGoods.DataMember = "";
         this.textGoods.EnterMoveNextControl = false;
         this.textGoods.Location = new Point(107, 9);
         this.textGoods.Name = "textGoods";
         this.textGoods.NumericOnly = false;
         this.textGoods.Size = new Size(230, 20);
         this.textGoods.TabIndex = 17;
         this.textGoods.Value = "";
         // 
         // labelStore
         // 
         this.labelStore.Location = new Point(7, 34);
         this.labelStore.Name = "labelStore";
         this.labelStore.Size = new Size(100, 20);
         this.labelStore.TabIndex = 16;
         this.labelStore.Text = "Склад:";
         // 
         // labelGoodsName
         // 
         this.labelGoodsName.Location = new Point(7, 9);
         this.labelGoodsName.Name = "labelGoodsName";
         this.labelGoodsName.Size = new Size(100, 20);
         this.labelGoodsName.TabIndex = 15;
         this.labelGoodsName.Text = "Наименование:";
         this.labelGoodsName.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // labelGoods
         // 
         this.labelGoods.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.labelGoods.Location = new Point(7, 59);
         this.labelGoods.Name = "labelGoods";
         this.labelGoods.Size = new Size(146, 15);
         this.labelGoods.TabIndex = 13;
         this.labelGoods.Text = "Справочник товаров:";
         // 
         // farmItems
         // 
         this.farmItems.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.farmItems.DataSource = null;
         this.farmItems.Location = new Point(9, 329);
         this.farmItems.MinimumSize = new Size(0, 30);
         this.farmItems.Mnemocode = "FARM_GOODS_LIKE";
         this.farmItems.Name = "farmItems";
         this.farmItems.ObjectList = null;
         this.farmItems.Size = new Size(690, 158);
         this.farmItems.TabIndex = 15;
         // 
         // buttonUnbind
         // 
         this.buttonUnbind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.buttonUnbind.Location = new Point(134, 493);
         this.buttonUnbind.Name = "buttonUnbind";
         this.buttonUnbind.Size = new Size(110, 25);
         this.buttonUnbind.TabIndex = 2;
         this.buttonUnbind.Text = "Отвязать код F3";
         this.buttonUnbind.UseVisualStyleBackColor = true;
         this.buttonUnbind.Click += new EventHandler(this.ButtonUnbind_Click);
         // 
         // buttonBind
         // 
         this.buttonBind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.buttonBind.Location = new Point(9, 493);
         this.buttonBind.Name = "buttonBind";
         this.buttonBind.Size = new Size(119, 25);
         this.buttonBind.TabIndex = 1;
         this.buttonBind.Text = "Установить код F2";
         this.buttonBind.UseVisualStyleBackColor = true;
         this.buttonBind.Click += new EventHandler(this.ButtonBind_Click);
         // 
         // labelFarm
         // 
         this.labelFarm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.labelFarm.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
         this.labelFarm.Location = new Point(7, 308);
         this.labelFarm.Name = "labelFarm";
         this.labelFarm.Size = new Size(161, 18);
         this.labelFarm.TabIndex = 12;
         this.labelFarm.Text = "Справочник фармкодов:";
         this.labelFarm.TextAlign = ContentAlignment.BottomLeft;
         // 
         // checkNo
         // 
         this.checkNo.FlatStyle = FlatStyle.System;
         this.checkNo.Location = new Point(343, 7);
         this.checkNo.Name = "checkNo";
         this.checkNo.Size = new Size(110, 23);
         this.checkNo.TabIndex = 12;
         this.checkNo.Text = "Без фармкода";
         this.checkNo.UseVisualStyleBackColor = true;
         // 
         // checkRem
         // 
         this.checkRem.FlatStyle = FlatStyle.System;
         this.checkRem.Location = new Point(343, 31);
         this.checkRem.Name = "checkRem";
         this.checkRem.Size = new Size(110, 23);
         this.checkRem.TabIndex = 15;
         this.checkRem.Text = "Только остатки";
         this.checkRem.UseVisualStyleBackColor = true;
         // 
         // goodsItems
         // 
         this.goodsItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.goodsItems.DataSource = null;
         this.goodsItems.Location = new Point(9, 77);
         this.goodsItems.MinimumSize = new Size(0, 30);
         this.goodsItems.Mnemocode = "FARM_GOODS";
         this.goodsItems.Name = "goodsItems";
         this.goodsItems.ObjectList = null;
         this.goodsItems.Size = new Size(690, 194);
         this.goodsItems.TabIndex = 19;
         // 
         // buttonRefresh
         // 
         this.buttonRefresh.Location = new Point(476, 40);
         this.buttonRefresh.Name = "buttonRefresh";
         this.buttonRefresh.Size = new Size(95, 25);
         this.buttonRefresh.TabIndex = 20;
         this.buttonRefresh.Text = "Обновить F5";
         this.buttonRefresh.UseVisualStyleBackColor = true;
         this.buttonRefresh.Click += new EventHandler(this.ButtonRefreshGoods_Click);
         // 
         // buttonLoad
         // 
         this.buttonLoad.Location = new Point(476, 9);
         this.buttonLoad.Name = "buttonLoad";
         this.buttonLoad.Size = new Size(95, 25);
         this.buttonLoad.TabIndex = 21;
         this.buttonLoad.Text = "Загрузка";
         this.buttonLoad.UseVisualStyleBackColor = true;
         this.buttonLoad.Click += new EventHandler(this.ButtonLoad_Click);
         // 
         // chkAutoSetFilter
         // 
         this.chkAutoSetFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.chkAutoSetFilter.AutoSize = true;
         this.chkAutoSetFilter.Checked = true;
         this.chkAutoSetFilter.CheckState = CheckState.Checked;
         this.chkAutoSetFilter.Location = new Point(203, 311);
         this.chkAutoSetFilter.Name = "chkAutoSetFilter";
         this.chkAutoSetFilter.RightToLeft = RightToLeft.Yes;
         this.chkAutoSetFilter.Size = new Size(248, 17);
         this.chkAutoSetFilter.TabIndex = 28;
         this.chkAutoSetFilter.Text = "Автоматически подставлять наименование";
         this.chkAutoSetFilter.UseVisualStyleBackColor = true;
         // 
         // bRefreshFarm
         // 
         this.bRefreshFarm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.bRefreshFarm.Location = new Point(476, 282);
         this.bRefreshFarm.Name = "bRefreshFarm";
         this.bRefreshFarm.Size = new Size(95, 25);
         this.bRefreshFarm.TabIndex = 27;
         this.bRefreshFarm.Text = "Обновить";
         this.bRefreshFarm.UseVisualStyleBackColor = true;
         this.bRefreshFarm.Click += new EventHandler(this.bRefreshFarm_Click);
         // 
         // tbGoodsNameLike
         // 
         this.tbGoodsNameLike.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.tbGoodsNameLike.BackColor = SystemColors.Window;
         this.tbGoodsNameLike.DataMember = "";
         this.tbGoodsNameLike.EnterMoveNextControl = false;
         this.tbGoodsNameLike.Location = new Point(107, 285);
         this.tbGoodsNameLike.Name = "tbGoodsNameLike";
         this.tbGoodsNameLike.NumericOnly = false;
         this.tbGoodsNameLike.Size = new Size(346, 20);
         this.tbGoodsNameLike.TabIndex = 26;
         this.tbGoodsNameLike.Value = "";
         this.tbGoodsNameLike.KeyDown += new KeyEventHandler(this.tbGoodsNameLike_KeyDown);
         // 
         // label1
         // 
         this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
         this.label1.Location = new Point(7, 284);
         this.label1.Name = "label1";
         this.label1.Size = new Size(100, 20);
         this.label1.TabIndex = 25;
         this.label1.Text = "Наименование:";
         this.label1.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // FarmBindingForm
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size(706, 524);
         this.Controls.Add(this.chkAutoSetFilter);
         this.Controls.Add(this.bRefreshFarm);
         this.Controls.Add(this.tbGoodsNameLike);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.buttonLoad);
         this.Controls.Add(this.buttonRefresh);
         this.Controls.Add(this.farmItems);
         this.Controls.Add(this.goodsItems);
         this.Controls.Add(this.labelFarm);
         this.Controls.Add(this.buttonBind);
         this.Controls.Add(this.checkRem);
         this.Controls.Add(this.buttonUnbind);
         this.Controls.Add(this.textStore);
         this.Controls.Add(this.checkNo);
         this.Controls.Add(this.textGoods);
         this.Controls.Add(this.labelStore);
         this.Controls.Add(this.labelGoodsName);
         this.Controls.Add(this.labelGoods);
         this.MinimizeBox = false;
         this.MinimumSize = new Size(585, 400);
         this.Name = "FarmBindingForm";
         this.ShowInTaskbar = false;
         this.StartPosition = FormStartPosition.CenterScreen;
         this.Text = "Связь с фармкодами";
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }


}
