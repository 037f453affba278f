/*
 * Modal picker: the caller fills it with Assign, shows it, and on OK reads GetSelectedItem; each
 * row is a DocumentItem shown by its GOODS_NAME property.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ralraRex.SmartBarCodeScan.Client
{
	/// <summary>
	/// Выбор одной строки документа из нескольких подходящих к отсканированному коду.
	/// </summary>
	public class XtraFormChooseOneFromMany : XtraForm
	{
		private readonly ListBox listItems = new ListBox();
		private readonly Button buttonOk = new Button();
		private readonly Button buttonCancel = new Button();

		public XtraFormChooseOneFromMany()
		{
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 320);
			listItems.Dock = DockStyle.Fill;
			listItems.DisplayMember = "GOODS_NAME";
			// Setting DialogResult closes the modal form; a double-click with nothing selected
			// leaves it open.
			listItems.DoubleClick += delegate { if (listItems.SelectedItem != null) DialogResult = DialogResult.OK; };

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;
			buttonOk.Text = "Выбрать";
			// This button closes with OK even when nothing is selected, so GetSelectedItem can
			// still return null.
			buttonOk.DialogResult = DialogResult.OK;
			// Cancel follows at 466 and ends at 556, inside the 560-pixel width.
			buttonOk.SetBounds(372, 6, 90, 25);
			buttonCancel.Text = "Отмена";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(466, 6, 90, 25);
			buttons.Controls.Add(buttonOk);
			buttons.Controls.Add(buttonCancel);

			Controls.Add(listItems);
			// The list was added first, so the bottom panel is docked before it and the list takes
			// the remaining space.
			Controls.Add(buttons);
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
		}

		/// <summary>Строки, из которых выбирают; первая выбрана.</summary>
		public void Assign(List<DocumentItem> items)
		{
			// Clearing first lets a second Assign replace the rows; an empty list leaves no row
			// selected.
			listItems.Items.Clear();
			foreach (DocumentItem item in items)
				listItems.Items.Add(item);
			if (listItems.Items.Count > 0)
				listItems.SelectedIndex = 0;
		}

		/// <summary>Выбранная строка; null, если не выбрана.</summary>
		public DocumentItem GetSelectedItem()
		{
			return listItems.SelectedItem as DocumentItem;
		}
	}
}
