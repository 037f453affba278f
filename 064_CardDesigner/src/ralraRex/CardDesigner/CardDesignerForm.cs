/*
 * Builds a fixed-size dialog for picking a card's background picture and its layout, beside a
 * white preview panel with side and top ruler panels and a grid of card fields. Apply closes it
 * with OK. Cancel closes it with Cancel and also answers Escape.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.CardDesigner
{
    public class CardDesignerForm : CardDesignerFormBase
    {
        private IContainer components;
        /// <summary>
        /// These three radio buttons share groupBgLayout, so checking one clears the others.
        /// Stretch starts checked.
        /// </summary>
        private RadioButton Tile;
        private RadioButton Center;
        private RadioButton Stretch;
        protected Button btnApply;
        protected Button btnCancel;
        protected GroupBox groupBg;
        protected TextBox textImagePath;
        protected Button btnUnloadImage;
        protected Button btnLoadImage;
        protected Label lableImagePath;
        protected GroupBox groupBgLayout;
        protected GroupBox groupPreview;
        protected Panel panelCardPreview;
        protected GroupBox groupData;
        protected Panel panelSideRuler;
        protected Panel panelTopRuler;
        protected DataGridView gridCardFields;

        public CardDesignerForm()
        {
            InitializeComponent();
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
        /// Layout is suspended and the grid is put in BeginInit before any properties are set. They
        /// are resumed at the end, so layout runs once after every control is sized.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.btnApply = new Button();
            this.btnCancel = new Button();
            this.groupBg = new GroupBox();
            this.textImagePath = new TextBox();
            this.btnUnloadImage = new Button();
            this.btnLoadImage = new Button();
            this.lableImagePath = new Label();
            this.groupBgLayout = new GroupBox();
            this.Tile = new RadioButton();
            this.Center = new RadioButton();
            this.Stretch = new RadioButton();
            this.groupPreview = new GroupBox();
            this.panelCardPreview = new Panel();
            this.panelSideRuler = new Panel();
            this.panelTopRuler = new Panel();
            this.groupData = new GroupBox();
            this.gridCardFields = new DataGridView();
            this.groupBg.SuspendLayout();
            this.groupBgLayout.SuspendLayout();
            this.groupPreview.SuspendLayout();
            this.groupData.SuspendLayout();
            ((ISupportInitialize)this.gridCardFields).BeginInit();
            this.SuspendLayout();
            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnApply.DialogResult = DialogResult.OK;
            this.btnApply.Location = new Point(752, 395);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "Применить";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(671, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBg
            // 
            this.groupBg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBg.Controls.Add(this.textImagePath);
            this.groupBg.Controls.Add(this.btnUnloadImage);
            this.groupBg.Controls.Add(this.btnLoadImage);
            this.groupBg.Controls.Add(this.lableImagePath);
            this.groupBg.Controls.Add(this.groupBgLayout);
            this.groupBg.Location = new Point(15, 259);
            this.groupBg.Name = "groupBg";
            this.groupBg.Size = new Size(372, 130);
            this.groupBg.TabIndex = 2;
            this.groupBg.TabStop = false;
            this.groupBg.Text = "Фоновый рисунок";
            // 
            // textImagePath
            // 
            this.textImagePath.Location = new Point(59, 27);
            this.textImagePath.Name = "textImagePath";
            this.textImagePath.ReadOnly = true;
            this.textImagePath.Size = new Size(307, 20);
            this.textImagePath.TabIndex = 1;
            this.textImagePath.Text = "не выбран";
            // 
            // btnUnloadImage
            // 
            this.btnUnloadImage.Location = new Point(210, 53);
            this.btnUnloadImage.Name = "btnUnloadImage";
            this.btnUnloadImage.Size = new Size(75, 23);
            this.btnUnloadImage.TabIndex = 2;
            this.btnUnloadImage.Text = "Удалить";
            this.btnUnloadImage.UseVisualStyleBackColor = true;
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.Location = new Point(291, 53);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new Size(75, 23);
            this.btnLoadImage.TabIndex = 3;
            this.btnLoadImage.Text = "Выбрать";
            this.btnLoadImage.UseVisualStyleBackColor = true;
            // 
            // lableImagePath
            // 
            this.lableImagePath.AutoSize = true;
            this.lableImagePath.Location = new Point(6, 30);
            this.lableImagePath.Name = "lableImagePath";
            this.lableImagePath.Size = new Size(52, 13);
            this.lableImagePath.TabIndex = 0;
            this.lableImagePath.Text = "Рисунок:";
            // 
            // groupBgLayout
            // 
            this.groupBgLayout.Controls.Add(this.Tile);
            this.groupBgLayout.Controls.Add(this.Center);
            this.groupBgLayout.Controls.Add(this.Stretch);
            this.groupBgLayout.Location = new Point(6, 82);
            this.groupBgLayout.Name = "groupBgLayout";
            this.groupBgLayout.Size = new Size(360, 42);
            this.groupBgLayout.TabIndex = 4;
            this.groupBgLayout.TabStop = false;
            this.groupBgLayout.Text = "Параметры фонового рисунка";
            // 
            // Tile
            // 
            this.Tile.AutoSize = true;
            this.Tile.Location = new Point(207, 19);
            this.Tile.Name = "Tile";
            this.Tile.Size = new Size(124, 17);
            this.Tile.TabIndex = 2;
            this.Tile.Text = "Уложить \"плиткой\"";
            this.Tile.UseVisualStyleBackColor = true;
            // 
            // Center
            // 
            this.Center.AutoSize = true;
            this.Center.Location = new Point(125, 19);
            this.Center.Name = "Center";
            this.Center.Size = new Size(76, 17);
            this.Center.TabIndex = 1;
            this.Center.Text = "По центру";
            this.Center.UseVisualStyleBackColor = true;
            // 
            // Stretch
            // 
            this.Stretch.AutoSize = true;
            this.Stretch.Checked = true;
            this.Stretch.Location = new Point(6, 19);
            this.Stretch.Name = "Stretch";
            this.Stretch.Size = new Size(113, 17);
            this.Stretch.TabIndex = 0;
            this.Stretch.TabStop = true;
            this.Stretch.Text = "Сжать/растянуть";
            this.Stretch.UseVisualStyleBackColor = true;
            // 
            // groupPreview
            // 
            this.groupPreview.Controls.Add(this.panelCardPreview);
            this.groupPreview.Controls.Add(this.panelSideRuler);
            this.groupPreview.Controls.Add(this.panelTopRuler);
            this.groupPreview.Location = new Point(15, 12);
            this.groupPreview.Name = "groupPreview";
            this.groupPreview.Size = new Size(372, 241);
            this.groupPreview.TabIndex = 1;
            this.groupPreview.TabStop = false;
            this.groupPreview.Text = "Предварительный просмотр";
            // 
            // panelCardPreview
            // 
            this.panelCardPreview.AllowDrop = true;
            this.panelCardPreview.BackColor = Color.White;
            this.panelCardPreview.Location = new Point(26, 34);
            this.panelCardPreview.Name = "panelCardPreview";
            this.panelCardPreview.Size = new Size(340, 200);
            this.panelCardPreview.TabIndex = 0;
            // 
            // panelSideRuler
            // 
            this.panelSideRuler.Location = new Point(6, 34);
            this.panelSideRuler.Name = "panelSideRuler";
            this.panelSideRuler.Size = new Size(20, 200);
            this.panelSideRuler.TabIndex = 2;
            // 
            // panelTopRuler
            // 
            this.panelTopRuler.BackColor = SystemColors.ButtonFace;
            this.panelTopRuler.Location = new Point(26, 19);
            this.panelTopRuler.Name = "panelTopRuler";
            this.panelTopRuler.Size = new Size(340, 15);
            this.panelTopRuler.TabIndex = 1;
            // 
            // groupData
            // 
            this.groupData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupData.Controls.Add(this.gridCardFields);
            this.groupData.Location = new Point(393, 12);
            this.groupData.Name = "groupData";
            this.groupData.Size = new Size(433, 377);
            this.groupData.TabIndex = 0;
            this.groupData.TabStop = false;
            this.groupData.Text = "Выводимые данные";
            // 
            // gridCardFields
            // 
            this.gridCardFields.AllowUserToAddRows = false;
            this.gridCardFields.AllowUserToDeleteRows = false;
            this.gridCardFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.gridCardFields.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gridCardFields.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridCardFields.Location = new Point(6, 19);
            this.gridCardFields.Name = "gridCardFields";
            this.gridCardFields.Size = new Size(421, 352);
            this.gridCardFields.TabIndex = 0;
            // 
            // CardDesignerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(839, 430);
            this.Controls.Add(this.groupData);
            this.Controls.Add(this.groupPreview);
            this.Controls.Add(this.groupBg);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CardDesignerForm";
            this.Text = "Выбор фонового рисунка";
            this.groupBg.ResumeLayout(false);
            this.groupBg.PerformLayout();
            this.groupBgLayout.ResumeLayout(false);
            this.groupBgLayout.PerformLayout();
            this.groupPreview.ResumeLayout(false);
            this.groupData.ResumeLayout(false);
            ((ISupportInitialize)this.gridCardFields).EndInit();
            this.ResumeLayout(false);
        }
    }
}
