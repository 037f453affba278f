namespace ralraRex.Pricing.Client
{
    partial class RoundScaleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoundScaleForm));
            this.ralraRexLabel3 = new System.Windows.Forms.Label();
            this.ralraRexLabel5 = new System.Windows.Forms.Label();
            this.cbMethod = new System.Windows.Forms.ComboBox();
            this.cbPrec = new System.Windows.Forms.ComboBox();
            this.ucRoundSchema = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
            this.ralraRexLabel4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chkRoundScaling = new System.Windows.Forms.CheckBox();
            this.ucButtonsPanel = new ralraRex.MetaData.Core.UCButtonsPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.nbPriority = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
            this.rbAnd = new System.Windows.Forms.RadioButton();
            this.rbOr = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ralraRexLabel3
            // 
            this.ralraRexLabel3.AutoSize = true;
            this.ralraRexLabel3.Location = new System.Drawing.Point(13, 94);
            this.ralraRexLabel3.Name = "ralraRexLabel3";
            this.ralraRexLabel3.Size = new System.Drawing.Size(108, 13);
            this.ralraRexLabel3.TabIndex = 17;
            this.ralraRexLabel3.Text = "Способ округления:";
            // 
            // ralraRexLabel5
            // 
            this.ralraRexLabel5.AutoSize = true;
            this.ralraRexLabel5.Location = new System.Drawing.Point(13, 67);
            this.ralraRexLabel5.Name = "ralraRexLabel5";
            this.ralraRexLabel5.Size = new System.Drawing.Size(118, 13);
            this.ralraRexLabel5.TabIndex = 24;
            this.ralraRexLabel5.Text = "Точность округления:";
            // 
            // cbMethod
            // 
            this.cbMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMethod.Location = new System.Drawing.Point(137, 91);
            this.cbMethod.Name = "cbMethod";
            this.cbMethod.Size = new System.Drawing.Size(273, 21);
            this.cbMethod.TabIndex = 3;
            this.cbMethod.SelectedIndexChanged += new System.EventHandler(this.cbMethod_SelectedIndexChanged);
            // 
            // cbPrec
            // 
            this.cbPrec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPrec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrec.Location = new System.Drawing.Point(137, 64);
            this.cbPrec.Name = "cbPrec";
            this.cbPrec.Size = new System.Drawing.Size(273, 21);
            this.cbPrec.TabIndex = 2;
            this.cbPrec.SelectedIndexChanged += new System.EventHandler(this.cbPrec_SelectedIndexChanged);
            // 
            // ucRoundSchema
            // 
            this.ucRoundSchema.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucRoundSchema.ClearTextOnValidatingIfValueIsEmpty = true;
            this.ucRoundSchema.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.None;
            this.ucRoundSchema.Enabled = false;
            this.ucRoundSchema.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.ucRoundSchema.Location = new System.Drawing.Point(137, 38);
            this.ucRoundSchema.Name = "ucRoundSchema";
            this.ucRoundSchema.PluginMnemocode = "PRICING_ROUND_SCHEMA";
            this.ucRoundSchema.SelectNextControlAfterSelectEntity = false;
            this.ucRoundSchema.Size = new System.Drawing.Size(273, 20);
            this.ucRoundSchema.TabIndex = 4;
            this.ucRoundSchema.UseSpaceToOpenPlugin = true;
            // 
            // ralraRexLabel4
            // 
            this.ralraRexLabel4.AutoSize = true;
            this.ralraRexLabel4.Location = new System.Drawing.Point(13, 41);
            this.ralraRexLabel4.Name = "ralraRexLabel4";
            this.ralraRexLabel4.Size = new System.Drawing.Size(103, 13);
            this.ralraRexLabel4.TabIndex = 47;
            this.ralraRexLabel4.Text = "Схема округления:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.label1.ForeColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(397, 126);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 49;
            this.label1.Text = "?";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 100;
            // 
            // chkRoundScaling
            // 
            this.chkRoundScaling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkRoundScaling.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkRoundScaling.Location = new System.Drawing.Point(132, 118);
            this.chkRoundScaling.Name = "chkRoundScaling";
            this.chkRoundScaling.Size = new System.Drawing.Size(259, 31);
            this.chkRoundScaling.TabIndex = 50;
            this.chkRoundScaling.Text = "Округлять по коэффициентам пересчета,\r\nесли их несколько у расцениваемого товара";
            this.chkRoundScaling.UseVisualStyleBackColor = true;
            this.chkRoundScaling.CheckedChanged += new System.EventHandler(this.chkRoundScaling_CheckedChanged);
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucButtonsPanel.Location = new System.Drawing.Point(12, 229);
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.Size = new System.Drawing.Size(184, 31);
            this.ucButtonsPanel.TabIndex = 5;
            this.ucButtonsPanel.TextButton1 = "&Сохранить";
            this.ucButtonsPanel.TextButton2 = "&Отменить";
            this.ucButtonsPanel.ButtonOkClick += new System.EventHandler(this.ucButtonsPanel_ButtonOkClick);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(295, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 51;
            this.label2.Text = "Приоритет:";
            // 
            // nbPriority
            // 
            this.nbPriority.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nbPriority.DecimalPlaces = 0;
            this.nbPriority.DecimalSeparator = '.';
            this.nbPriority.Location = new System.Drawing.Point(365, 12);
            this.nbPriority.MaxLength = 3;
            this.nbPriority.Name = "nbPriority";
            this.nbPriority.Positive = true;
            this.nbPriority.Size = new System.Drawing.Size(45, 20);
            this.nbPriority.TabIndex = 52;
            this.nbPriority.Text = "0";
            this.nbPriority.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nbPriority.ThousandSeparator = '\0';
            this.nbPriority.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimal;
            this.nbPriority.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // rbAnd
            // 
            this.rbAnd.AutoSize = true;
            this.rbAnd.Checked = true;
            this.rbAnd.Location = new System.Drawing.Point(16, 180);
            this.rbAnd.Name = "rbAnd";
            this.rbAnd.Size = new System.Drawing.Size(356, 17);
            this.rbAnd.TabIndex = 56;
            this.rbAnd.TabStop = true;
            this.rbAnd.Text = "Шкала округления применяется, если все условия выполняются";
            this.rbAnd.UseVisualStyleBackColor = true;
            // 
            // rbOr
            // 
            this.rbOr.AutoSize = true;
            this.rbOr.Location = new System.Drawing.Point(16, 203);
            this.rbOr.Name = "rbOr";
            this.rbOr.Size = new System.Drawing.Size(402, 17);
            this.rbOr.TabIndex = 57;
            this.rbOr.Text = "Шкала округления применяется, если хотя бы одно условие выполняется";
            this.rbOr.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 164);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(168, 13);
            this.label3.TabIndex = 58;
            this.label3.Text = "Правило объединения условий:";
            // 
            // RoundScaleForm
            // 
            this.ClientSize = new System.Drawing.Size(437, 272);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nbPriority);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.chkRoundScaling);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucRoundSchema);
            this.Controls.Add(this.ucButtonsPanel);
            this.Controls.Add(this.cbPrec);
            this.Controls.Add(this.cbMethod);
            this.Controls.Add(this.ralraRexLabel5);
            this.Controls.Add(this.ralraRexLabel3);
            this.Controls.Add(this.rbOr);
            this.Controls.Add(this.rbAnd);
            this.Controls.Add(this.ralraRexLabel4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "RoundScaleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Шкала округления";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ralraRexLabel3;
        private System.Windows.Forms.Label ralraRexLabel5;
        private System.Windows.Forms.ComboBox cbMethod;
        private System.Windows.Forms.ComboBox cbPrec;
        private CommonEx.Controls.MetaPluginDictionarySelectControl ucRoundSchema;
        private System.Windows.Forms.Label ralraRexLabel4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkRoundScaling;
        private MetaData.Core.UCButtonsPanel ucButtonsPanel;
        private System.Windows.Forms.Label label2;
        private CommonEx.Controls.ralraRexNumericBox nbPriority;
        private System.Windows.Forms.RadioButton rbAnd;
        private System.Windows.Forms.RadioButton rbOr;
        private System.Windows.Forms.Label label3;
    }
}
