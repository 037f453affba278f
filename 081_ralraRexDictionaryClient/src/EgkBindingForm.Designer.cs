using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Controls.NewControls;

namespace ralraRex.Dictionary.Client {
	public partial class EgkBindingForm : Form {
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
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
            this.egkItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.egkItems.DataSource = null;
            this.egkItems.Location = new System.Drawing.Point(9, 325);
            this.egkItems.MinimumSize = new System.Drawing.Size(0, 30);
            this.egkItems.Mnemocode = "EGK_GOODS_LIKE";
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
            this.labelEgk.Size = new System.Drawing.Size(161, 18);
            this.labelEgk.TabIndex = 12;
            this.labelEgk.Text = "Справочник ЕГК:";
            this.labelEgk.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // checkBoxNo
            // 
            this.checkBoxNo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxNo.Location = new System.Drawing.Point(343, 7);
            this.checkBoxNo.Name = "checkBoxNo";
            this.checkBoxNo.Size = new System.Drawing.Size(110, 23);
            this.checkBoxNo.TabIndex = 12;
            this.checkBoxNo.Text = "Без кода ЕГК";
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
            this.goodsItems.Mnemocode = "EGK_GOODS";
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
            // EgkBindingForm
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
            this.Name = "EgkBindingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Связь с кодами ЕГК";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Fields
		private ralraRexSelectEdit textBoxStore;
		private ralraRexTextEdit textBoxGoodsName;
		private Button buttonUnbind;
		private Button buttonBind;
        private Button buttonRefresh;
        private CheckBox checkBoxRem;
        private CheckBox checkBoxNo;
        private Label labelGoods;
		private Label labelGoodsName;
		private Label labelStore;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl egkItems;
        private Label labelEgk;
		private System.ComponentModel.IContainer components;
		private ralraRex.MetaData.Core.MetaGe.TableEditorControl goodsItems;
        private ralraRexTextEdit tbGoodsNameLike;
        private Label label1;
        private Button bRefreshEgk;
        private CheckBox chkAutoSetFilter;
		#endregion
	}
}
