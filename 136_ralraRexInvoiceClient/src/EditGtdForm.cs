using System;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// Номер ГТД партии: поле, привязанное к номеру (Bind), и кнопки "Сохранить", "ОК", "Отмена".
	/// Что делать по каждой кнопке, решает подписчик событий (EditGtdPresenter); закрытие окна без
	/// "ОК" - это "Отмена".
	/// </summary>
	internal class EditGtdForm : Form
	{
		private readonly TextBox txtNumber;

		public event EventHandler Save;
		public event EventHandler Ok;
		public event EventHandler Cancel;

		public EditGtdForm()
		{
			Text = "Номер ГТД";
			Width = 420;
			Height = 130;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;

			var label = new Label();
			label.Text = "Номер ГТД";
			label.AutoSize = true;
			label.Left = 8;
			label.Top = 14;
			txtNumber = new TextBox();
			txtNumber.Left = 90;
			txtNumber.Top = 10;
			txtNumber.Width = 300;
			txtNumber.MaxLength = 100;

			var buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 34;
			var bCancel = new Button();
			bCancel.Text = "Отмена";
			bCancel.DialogResult = DialogResult.Cancel;
			var bOk = new Button();
			bOk.Text = "ОК";
			bOk.Click += bOk_Click;
			var bSave = new Button();
			bSave.Text = "Сохранить";
			bSave.Click += bSave_Click;
			buttons.Controls.Add(bCancel);
			buttons.Controls.Add(bOk);
			buttons.Controls.Add(bSave);
			AcceptButton = bOk;
			CancelButton = bCancel;

			Controls.Add(label);
			Controls.Add(txtNumber);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Привязывает поле к свойству DataMember объекта DataSource источника: правка сразу пишется в объект.
		/// </summary>
		public void Bind(BindingSource source)
		{
			txtNumber.DataBindings.Clear();
			txtNumber.DataBindings.Add("Text", source.DataSource, source.DataMember, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void bSave_Click(object sender, EventArgs e)
		{
			Raise(Save);
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			Raise(Ok);
			DialogResult = DialogResult.OK;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				Raise(Cancel);
			base.OnFormClosing(e);
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
