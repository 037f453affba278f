// Written for the build: the form was missing from the first commit. HelpController opens it as
// its EditForm; it shows and edits the fields that the controller's checks validate, and sends the
// request by mail through the controller (HelpController.SendMail).
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.Client.DictionaryControl;
using ralraRex.Help.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Help.Client
{
	/// <summary>
	/// Обращение в службу поддержки
	/// </summary>
	public class HelpEditForm : BaseForm, IBaseFormMethods
	{
		/// <summary>
		/// A two-column grid of captions and editors filled by AddRow; SetControlsState enables or
		/// disables it as one unit.
		/// </summary>
		private TableLayoutPanel pFields;
		private TextBox tbNumber;
		private DateTimePicker dtpDate;
		private TextBox tbName;
		private ucContractorSelect ucContractor;
		private TextBox tbAddress;
		private TextBox tbContactorName;
		private TextBox tbPhone;
		private TextBox tbMail;
		private NumericUpDown nudTimeShift;
		private DateTimePicker dtpContactDate;
		private DateTimePicker dtpContactTime;
		private TextBox tbShortDescription;
		private TextBox tbFullDescription;
		private Label lStatus;
		private Button bSend;

		public HelpEditForm()
		{
			InitializeComponent();
		}

		public string DocumentType
		{
			get { return "Обращение в службу поддержки"; }
		}

		/// <summary>
		/// Copies the request into the controls. A missing date (DateTime.MinValue) shows the
		/// current date or time instead, because MinValue lies below the range a DateTimePicker
		/// accepts.
		/// </summary>
		public void Object2Control(IBusinessObject editObject)
		{
			BusinessObjects.Help help = (BusinessObjects.Help)editObject;
			tbNumber.Text = help.NUMBER;
			dtpDate.Value = help.DATE == DateTime.MinValue ? DateTime.Now : help.DATE;
			tbName.Text = help.NAME;
			// A new request takes the contractor set up by default.
			ucContractor.IdContractor = help.ID_CONTRACTOR == 0 && EditMode == EEditMode.Insert
				? ((HelpController)_controller).DefaultContractorId()
				: help.ID_CONTRACTOR;
			tbAddress.Text = help.Address;
			tbContactorName.Text = help.ContactorName;
			tbPhone.Text = help.Phone;
			tbMail.Text = help.MAIL;
			// The stored shift is clamped to the spinner's -12..12 range, because assigning an
			// out-of-range Value throws; for example, a stored 15 shows as 12.
			nudTimeShift.Value = Math.Max(nudTimeShift.Minimum, Math.Min(nudTimeShift.Maximum, help.TimeShiftMoscow));
			dtpContactDate.Value = help.ContactDate == DateTime.MinValue ? DateTime.Today : help.ContactDate;
			dtpContactTime.Value = help.ContactTime == DateTime.MinValue ? DateTime.Now : help.ContactTime;
			tbShortDescription.Text = help.ShortDescription;
			tbFullDescription.Text = help.FullDescription;
			lStatus.Text = help.STATUS;
		}

		/// <summary>
		/// This is the reverse of Object2Control and writes every field back. The contractor's
		/// display name is copied along with its id, and ContactDate is cut to midnight so only the
		/// day is stored.
		/// </summary>
		public void Control2Object(IBusinessObject editObject)
		{
			BusinessObjects.Help help = (BusinessObjects.Help)editObject;
			help.NUMBER = tbNumber.Text;
			help.DATE = dtpDate.Value;
			help.NAME = tbName.Text;
			help.ID_CONTRACTOR = ucContractor.IdContractor;
			help.Contractor = ucContractor.ContractorName;
			help.Address = tbAddress.Text;
			help.ContactorName = tbContactorName.Text;
			help.Phone = tbPhone.Text;
			help.MAIL = tbMail.Text;
			help.TimeShiftMoscow = (int)nudTimeShift.Value;
			help.ContactDate = dtpContactDate.Value.Date;
			// ContactTime keeps the picker's full DateTime, date part included, although the
			// picker shows and edits only the time.
			help.ContactTime = dtpContactTime.Value;
			help.ShortDescription = tbShortDescription.Text;
			help.FullDescription = tbFullDescription.Text;
		}

		/// <summary>
		/// Every field and the send button are locked together, so a request that cannot be
		/// modified cannot be mailed from this form either.
		/// </summary>
		public void SetControlsState(bool canModify)
		{
			pFields.Enabled = canModify;
			bSend.Enabled = canModify;
		}

		public bool ValidateObject(IBusinessObject editObject)
		{
			return ((HelpController)_controller).Validate(editObject);
		}

		private void bSend_Click(object sender, EventArgs e)
		{
			// The request is saved first, so the mail carries what is stored.
			if (!Save())
				return;
			// SendMail's result chooses the message. Success gets an information box, the two
			// known failures get their own text, and any other code falls through to a generic
			// error.
			switch (((HelpController)_controller).SendMail(EditObject))
			{
				case HelpError.OK:
					MessageBox.Show("Обращение отправлено", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case HelpError.NO_SERVER:
					MessageBox.Show("Сервер почты недоступен", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				case HelpError.NO_INTERNET:
					MessageBox.Show("Нет подключения к интернету", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
				default:
					MessageBox.Show("Не удалось отправить обращение", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}
		}

		private void AddRow(string caption, Control control)
		{
			// RowCount++ returns the old count, so each call fills the next empty row and grows
			// the grid by one; the first call uses row 0. The caption sits left-anchored in column
			// 0, and the editor fills column 1, which gets whatever width the 150-pixel caption
			// column leaves.
			int row = pFields.RowCount++;
			pFields.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			pFields.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
			control.Dock = DockStyle.Fill;
			pFields.Controls.Add(control, 1, row);
		}

		private void InitializeComponent()
		{
			this.pFields = new TableLayoutPanel();
			this.tbNumber = new TextBox();
			this.dtpDate = new DateTimePicker();
			this.tbName = new TextBox();
			this.ucContractor = new ucContractorSelect();
			this.tbAddress = new TextBox();
			this.tbContactorName = new TextBox();
			this.tbPhone = new TextBox();
			this.tbMail = new TextBox();
			this.nudTimeShift = new NumericUpDown();
			this.dtpContactDate = new DateTimePicker();
			this.dtpContactTime = new DateTimePicker();
			this.tbShortDescription = new TextBox();
			this.tbFullDescription = new TextBox();
			this.lStatus = new Label();
			this.bSend = new Button();
			this.SuspendLayout();
			this.pFields.ColumnCount = 2;
			this.pFields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			this.pFields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.pFields.Dock = DockStyle.Fill;
			this.pFields.Name = "pFields";
			this.dtpDate.Format = DateTimePickerFormat.Custom;
			this.dtpDate.CustomFormat = "dd.MM.yyyy HH:mm";
			this.nudTimeShift.Minimum = -12;
			this.nudTimeShift.Maximum = 12;
			this.dtpContactDate.Format = DateTimePickerFormat.Short;
			this.dtpContactTime.Format = DateTimePickerFormat.Time;
			this.dtpContactTime.ShowUpDown = true;
			this.tbFullDescription.Multiline = true;
			this.tbFullDescription.ScrollBars = ScrollBars.Vertical;
			this.tbFullDescription.Height = 100;
			this.lStatus.AutoSize = true;
			AddRow("Номер:", this.tbNumber);
			AddRow("Дата:", this.dtpDate);
			AddRow("Наименование:", this.tbName);
			AddRow("Контрагент:", this.ucContractor);
			AddRow("Адрес:", this.tbAddress);
			AddRow("Контактное лицо:", this.tbContactorName);
			AddRow("Телефон:", this.tbPhone);
			AddRow("Почта:", this.tbMail);
			AddRow("Сдвиг от Москвы (ч):", this.nudTimeShift);
			AddRow("Дата связи:", this.dtpContactDate);
			AddRow("Время связи:", this.dtpContactTime);
			AddRow("Краткое описание:", this.tbShortDescription);
			AddRow("Полное описание:", this.tbFullDescription);
			AddRow("Состояние:", this.lStatus);
			this.bSend.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.bSend.Location = new Point(301, 3);
			this.bSend.Name = "bSend";
			this.bSend.Size = new Size(75, 23);
			this.bSend.Text = "Отправить";
			this.bSend.Click += new EventHandler(this.bSend_Click);
			this.pBottom.Controls.Add(this.bSend);
			this.ClientSize = new Size(622, 480);
			this.Controls.Add(this.pFields);
			this.pFields.BringToFront();
			this.Name = "HelpEditForm";
			this.ResumeLayout(false);
		}
	}
}
