using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Accounting.Client
{
	/// <summary>
	/// Выбор типа документа-основания кассового ордера из типов, разрешённых Init (флаги
	/// BaseDocumentType). ОК возвращает выбранный тип в DocumentType.
	/// </summary>
	public class BaseDocumentTypeSelectForm : Form
	{
		private readonly ListBox lbTypes;

		public BaseDocumentTypeSelectForm()
		{
			Text = "Тип документа-основания";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(300, 190);
			lbTypes = new ListBox { Location = new Point(10, 10), Size = new Size(280, 135) };
			Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(134, 155), Size = new Size(75, 23) };
			Button bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(215, 155), Size = new Size(75, 23) };
			lbTypes.DoubleClick += (s, e) => { if (lbTypes.SelectedItem != null) DialogResult = DialogResult.OK; };
			Controls.AddRange(new Control[] { lbTypes, bOk, bCancel });
			AcceptButton = bOk;
			CancelButton = bCancel;
		}

		/// <summary>
		/// Предлагает типы, входящие в types, в порядке значений; первый выбран.
		/// </summary>
		public void Init(BaseDocumentType types)
		{
			lbTypes.Items.Clear();
			foreach (BaseDocumentType type in Enum.GetValues(typeof(BaseDocumentType)))
			{
				if ((types & type) == type)
					lbTypes.Items.Add(new BaseDocumentTypeDescription(type));
			}
			if (lbTypes.Items.Count > 0)
				lbTypes.SelectedIndex = 0;
		}

		/// <summary>
		/// Выбранный тип (0 - ничего не выбрано).
		/// </summary>
		public BaseDocumentType DocumentType
		{
			get
			{
				BaseDocumentTypeDescription description = lbTypes.SelectedItem as BaseDocumentTypeDescription;
				return description == null ? 0 : description.Type;
			}
		}
	}
}
