/*
 * A dialog shown when a recipe cannot be processed lets the user choose what happens next, and
 * records the choice in Action. Before showing it, the caller fills in SeriaNumber, Contact,
 * AvalilableQty and the status text. Delaying first validates the contact, then raises DelayRecipe
 * and closes with Cancel. Taking the available quantity closes with OK. Choosing a lot asks
 * ShowLot subscribers for a stock detail, and closes with OK only if one is returned. The caller
 * reads Action, StockDetail and StockDetailQuantity afterwards.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Validation;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ARMCasherNew.Forms
{
	public class FrmRecipeDelay : Form
	{
		/// <summary>
		/// Delay records Cancel too, so the caller tells a delay from a plain cancel only through
		/// the DelayRecipe event.
		/// </summary>
		public enum RecipeDelayAction
		{
			Cancel,
			TakeAvailable,
			CreateFromStock,
		}

		private RecipeDelayAction _action;
		private decimal _avalilableQty;

		private System.ComponentModel.IContainer components;
		private Panel panel1;
		private Button bCancel;
		private Button bDelay;
		private TextBox tbRecipeStatus;
		private TextBox tbContact;
		private Label label1;
		private Button bTakeAvailable;
		private Button bShowLot;

		public FrmRecipeDelay()
		{
			InitializeComponent();
		}

		private string _seriaNumber;
		/// <summary>
		/// Setting the number also rewrites the window title to include it.
		/// </summary>
		public string SeriaNumber
		{
			get { return _seriaNumber; }
			set
			{
				_seriaNumber = value;
				Text = String.Format("Ошибка при обработке рецепта {0}", _seriaNumber);
			}
		}

		public string Contact
		{
			get { return tbContact.Text; }
			set { tbContact.Text = value; }
		}

		/// <summary>
		/// The button shows a whole count, so 2.6 shows as 3, and it is disabled at zero or below.
		/// </summary>
		public decimal AvalilableQty
		{
			get { return _avalilableQty; }
			set
			{
				_avalilableQty = value;
				bTakeAvailable.Text = String.Format("Отпустить сколько есть - {0:0} уп.", _avalilableQty);
				bTakeAvailable.Enabled = _avalilableQty > 0;
			}
		}

		public RecipeDelayAction Action
		{
			get { return _action; }
		}

		/// <summary>
		/// Both are set only by a lot choice; otherwise they keep their defaults.
		/// </summary>
		public STOCK_DETAIL StockDetail { get; private set; }
		public decimal StockDetailQuantity { get; private set; }

		public void SetStatusText(String text)
		{
			tbRecipeStatus.Text = text;
		}

		public event EventHandler DelayRecipe;

		private void OnDelayRecipe(EventArgs e)
		{
			var handler = DelayRecipe;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// If validation returns false, the dialog stays open and no event is raised.
		/// </summary>
		private void bDelay_Click(object sender, EventArgs e)
		{
			if (!ValidateObject())
				return;

			OnDelayRecipe(EventArgs.Empty);
			_action = RecipeDelayAction.Cancel;
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The contact text is checked through a warning object, and ValidationUtils decides from
		/// it whether the delay may go on.
		/// </summary>
		private bool ValidateObject()
		{
			var error = new ValidationArgs(this);
			error.AddError(new InvalidContactValidationWarning(Contact));

			return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(error);
		}

		private void bTakeAvailable_Click(object sender, EventArgs e)
		{
			_action = RecipeDelayAction.TakeAvailable;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The designer also sets DialogResult.Cancel on this button and makes it the CancelButton,
		/// so Escape comes through this handler too.
		/// </summary>
		private void bCancel_Click(object sender, EventArgs e)
		{
			_action = RecipeDelayAction.Cancel;
			DialogResult = DialogResult.Cancel;
		}

		public event EventHandler<ShowLotEventArgs> ShowLot;

		private void OnShowLot(ShowLotEventArgs e)
		{
			var handler = ShowLot;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Every subscriber gets the same args object. A null StockDetail leaves the dialog open
		/// and all state unchanged, so the user can pick again.
		/// </summary>
		private void bShowLot_Click(object sender, EventArgs e)
		{
			var args = new ShowLotEventArgs();
			OnShowLot(args);
			if (args.StockDetail != null)
			{
				StockDetail = args.StockDetail;
				StockDetailQuantity = args.Quantity;
				_action = RecipeDelayAction.CreateFromStock;
				DialogResult = DialogResult.OK;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.bTakeAvailable = new Button();
			this.bCancel = new Button();
			this.bDelay = new Button();
			this.tbRecipeStatus = new TextBox();
			this.tbContact = new TextBox();
			this.label1 = new Label();
			this.bShowLot = new Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// panel1
			this.panel1.Controls.Add(this.bShowLot);
			this.panel1.Controls.Add(this.bTakeAvailable);
			this.panel1.Controls.Add(this.bCancel);
			this.panel1.Controls.Add(this.bDelay);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 126);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(712, 29);
			this.panel1.TabIndex = 3;
			// bTakeAvailable
			this.bTakeAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bTakeAvailable.Location = new System.Drawing.Point(204, 3);
			this.bTakeAvailable.Name = "bTakeAvailable";
			this.bTakeAvailable.Size = new System.Drawing.Size(191, 23);
			this.bTakeAvailable.TabIndex = 2;
			this.bTakeAvailable.Text = "Отпустить сколько есть";
			this.bTakeAvailable.UseVisualStyleBackColor = true;
			this.bTakeAvailable.Click += new EventHandler(this.bTakeAvailable_Click);
			// bCancel
			this.bCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(634, 3);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Отмена";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new EventHandler(this.bCancel_Click);
			// bDelay
			this.bDelay.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bDelay.Location = new System.Drawing.Point(401, 3);
			this.bDelay.Name = "bDelay";
			this.bDelay.Size = new System.Drawing.Size(227, 23);
			this.bDelay.TabIndex = 0;
			this.bDelay.Text = "Поставить на отсроченное обслуживание";
			this.bDelay.UseVisualStyleBackColor = true;
			this.bDelay.Click += new EventHandler(this.bDelay_Click);
			// tbRecipeStatus
			this.tbRecipeStatus.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tbRecipeStatus.Location = new System.Drawing.Point(12, 12);
			this.tbRecipeStatus.Multiline = true;
			this.tbRecipeStatus.Name = "tbRecipeStatus";
			this.tbRecipeStatus.ReadOnly = true;
			this.tbRecipeStatus.Size = new System.Drawing.Size(697, 88);
			this.tbRecipeStatus.TabIndex = 0;
			this.tbRecipeStatus.TabStop = false;
			// tbContact
			this.tbContact.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tbContact.Location = new System.Drawing.Point(66, 103);
			this.tbContact.MaxLength = 255;
			this.tbContact.Name = "tbContact";
			this.tbContact.Size = new System.Drawing.Size(643, 20);
			this.tbContact.TabIndex = 2;
			// label1
			this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 106);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Контакт:";
			// bShowLot
			this.bShowLot.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bShowLot.Location = new System.Drawing.Point(7, 3);
			this.bShowLot.Name = "bShowLot";
			this.bShowLot.Size = new System.Drawing.Size(191, 23);
			this.bShowLot.TabIndex = 3;
			this.bShowLot.Text = "Посмотреть что есть";
			this.bShowLot.UseVisualStyleBackColor = true;
			this.bShowLot.Click += new EventHandler(this.bShowLot_Click);
			// FrmRecipeDelay
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(712, 155);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbContact);
			this.Controls.Add(this.tbRecipeStatus);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmRecipeDelay";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Ошибка при обработке рецепта";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
