using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using Enums = ralraRex.MetaData.Core.Enums;

namespace ralraRex.Dictionary.Client.Attribute
{
	/// <summary>
	/// Значения свойств выбранных объектов справочника: редактор AttributeEditControl; OK
	/// сохраняет изменённые значения для всех объектов.
	/// </summary>
	public class AttributeValuesForm : Form
	{
		private readonly AttributeEditControl editControl = new AttributeEditControl();

		/// <param name="code">Код текущей строки (в заголовке)</param>
		/// <param name="text">Наименование текущей строки (в заголовке)</param>
		/// <param name="objects">Глобальные коды объектов, которым задаются значения</param>
		/// <param name="pluginMnemocode">Мнемокод справочника</param>
		/// <param name="gridPosition">Положение таблицы: заголовок - свойства объектов, иначе - свойства позиций</param>
		public AttributeValuesForm(string code, string text, List<Guid> objects, string pluginMnemocode, Enums.EGridPosition gridPosition)
		{
			Text = string.IsNullOrEmpty(code) ? "Значения свойств: " + text : string.Format("Значения свойств: {0} {1}", code, text);
			ClientSize = new Size(460, 320);
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;

			var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
			var bOk = new Button { Text = "OK", Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(292, 7) };
			var bCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(373, 7) };
			bOk.Click += bOk_Click;
			panelButtons.Controls.Add(bOk);
			panelButtons.Controls.Add(bCancel);
			editControl.Dock = DockStyle.Fill;
			editControl.Prepare(objects, pluginMnemocode, gridPosition);
			Controls.Add(editControl);
			Controls.Add(panelButtons);
			CancelButton = bCancel;
		}

		private void bOk_Click(object sender, EventArgs e)
		{
			// Значение последнего поля уходит в свойство до сохранения.
			ValidateChildren();
			try
			{
				editControl.Save();
			}
			catch (Exception exc)
			{
				Logger.Exception(exc);
				MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
