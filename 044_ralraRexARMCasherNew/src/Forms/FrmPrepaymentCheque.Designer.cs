using System.Windows.Forms;
namespace ralraRex.ARMCasherNew.Forms
{
	partial class FrmPrepaymentCheque
	{
		/// <summary>
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.labelPrepaymentSumm = new Label();
            this.textBoxPrepaymentSumm = new TextBox();
            this.labelNDSValue = new Label();
            this.comboBoxNDSValue = new ComboBox();
            this.labelComment = new Label();
            this.textBoxDescription = new TextBox();
            this.labelHorizontalLine = new Label();
            this.label1 = new Label();
            this.labelCashPayment = new Label();
            this.labelCashlessPayment = new Label();
            this.comboBoxStore = new ComboBox();
            this.label2 = new Label();
            this.SuspendLayout();
            this.labelPrepaymentSumm.AutoSize = true;
            this.labelPrepaymentSumm.Location = new System.Drawing.Point( 12, 23 );
            this.labelPrepaymentSumm.Name = "labelPrepaymentSumm";
            this.labelPrepaymentSumm.Size = new System.Drawing.Size( 154, 13 );
            this.labelPrepaymentSumm.TabIndex = 0;
            this.labelPrepaymentSumm.Text = "Укажите сумму предоплаты:";
            this.textBoxPrepaymentSumm.Anchor = ( (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right) );
            this.textBoxPrepaymentSumm.Location = new System.Drawing.Point( 184, 20 );
            this.textBoxPrepaymentSumm.Name = "textBoxPrepaymentSumm";
            this.textBoxPrepaymentSumm.Size = new System.Drawing.Size( 102, 20 );
            this.textBoxPrepaymentSumm.TabIndex = 1;
            this.labelNDSValue.AutoSize = true;
            this.labelNDSValue.Location = new System.Drawing.Point( 12, 58 );
            this.labelNDSValue.Name = "labelNDSValue";
            this.labelNDSValue.Size = new System.Drawing.Size( 124, 13 );
            this.labelNDSValue.TabIndex = 2;
            this.labelNDSValue.Text = "Выберите ставку НДС:";
            this.comboBoxNDSValue.Anchor = ( (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right) );
            this.comboBoxNDSValue.Location = new System.Drawing.Point( 184, 55 );
            this.comboBoxNDSValue.Name = "comboBoxNDSValue";
            this.comboBoxNDSValue.Size = new System.Drawing.Size( 102, 21 );
            this.comboBoxNDSValue.TabIndex = 3;
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point( 12, 131 );
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size( 270, 26 );
            this.labelComment.TabIndex = 4;
            this.labelComment.Text = "Введите комментарий (Назначение платежа, ФИО \r\nпокупателя).";
            this.textBoxDescription.Anchor = ( (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right) );
            this.textBoxDescription.Location = new System.Drawing.Point( 15, 171 );
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size( 271, 117 );
            this.textBoxDescription.TabIndex = 5;
            this.labelHorizontalLine.BorderStyle = BorderStyle.Fixed3D;
            this.labelHorizontalLine.Location = new System.Drawing.Point( 15, 296 );
            this.labelHorizontalLine.Name = "labelHorizontalLine";
            this.labelHorizontalLine.Size = new System.Drawing.Size( 271, 2 );
            this.labelHorizontalLine.TabIndex = 6;
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point( 129, 304 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 2, 24 );
            this.label1.TabIndex = 7;
            this.labelCashPayment.AutoSize = true;
            this.labelCashPayment.Location = new System.Drawing.Point( 12, 308 );
            this.labelCashPayment.Name = "labelCashPayment";
            this.labelCashPayment.Size = new System.Drawing.Size( 116, 13 );
            this.labelCashPayment.TabIndex = 8;
            this.labelCashPayment.Text = "F9 - Наличный расчет";
            this.labelCashlessPayment.AutoSize = true;
            this.labelCashlessPayment.Location = new System.Drawing.Point( 132, 308 );
            this.labelCashlessPayment.Name = "labelCashlessPayment";
            this.labelCashlessPayment.Size = new System.Drawing.Size( 172, 13 );
            this.labelCashlessPayment.TabIndex = 9;
            this.labelCashlessPayment.Text = "Shift + F11 - Безналичный расчет";
            // 
            // comboBoxStore
            // 
            this.comboBoxStore.Anchor = ( (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right) );
            this.comboBoxStore.Location = new System.Drawing.Point( 184, 90 );
            this.comboBoxStore.Name = "comboBoxStore";
            this.comboBoxStore.Size = new System.Drawing.Size( 102, 21 );
            this.comboBoxStore.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 12, 93 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 93, 13 );
            this.label2.TabIndex = 10;
            this.label2.Text = "Выберите склад:";
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 305, 331 );
            this.Controls.Add( this.comboBoxStore );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.labelCashlessPayment );
            this.Controls.Add( this.labelCashPayment );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.labelHorizontalLine );
            this.Controls.Add( this.textBoxDescription );
            this.Controls.Add( this.labelComment );
            this.Controls.Add( this.comboBoxNDSValue );
            this.Controls.Add( this.labelNDSValue );
            this.Controls.Add( this.textBoxPrepaymentSumm );
            this.Controls.Add( this.labelPrepaymentSumm );
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPrepaymentCheque";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Авансовый чек";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

		#endregion

        private Label labelPrepaymentSumm;
        private TextBox textBoxPrepaymentSumm;
        private Label labelNDSValue;
        private ComboBox comboBoxNDSValue;
        private Label labelComment;
        private TextBox textBoxDescription;
        private Label labelHorizontalLine;
        private Label label1;
        private Label labelCashPayment;
        private Label labelCashlessPayment;
        private ComboBox comboBoxStore;
        private Label label2;
    }
}
