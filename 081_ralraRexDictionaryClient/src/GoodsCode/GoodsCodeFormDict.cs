/*
 * Supplier-code details form built on GoodsDetailBaseForm, which provides the goods fields and the
 * edit cycle. Each override calls the base first and then handles the supplier and code controls.
 * Base validation and base fields therefore always run before this form's own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.GoodsCode
{
	/// <summary>
	/// Код товара у поставщика: номенклатура (из базовой формы), поставщик и код.
	/// </summary>
	public class GoodsCodeFormDict : GoodsDetailBaseForm<GOODS_CODE, GOODS_CODE_BL, EditAction>
	{
		private readonly MetaPluginDictionarySelectControl seContractor = new MetaPluginDictionarySelectControl();
		private readonly TextBox tbCode = new TextBox();

		public GoodsCodeFormDict()
		{
			Text = "Код товара у поставщика";
			ClientSize = new Size(469, 125);
			seContractor.PluginMnemocode = "CONTRACTOR";
			seContractor.UseEnterToOpenPlugin = true;
			seContractor.UseSpaceToOpenPlugin = true;
			seContractor.Location = new Point(102, 33);
			seContractor.Size = new Size(353, 20);
			seContractor.TabIndex = 2;
			// Both controls feed Control_Changed, which is how edits here reach the base form's
			// change flag.
			seContractor.ValueChanged += Control_Changed;
			tbCode.Location = new Point(102, 60);
			tbCode.Size = new Size(353, 20);
			tbCode.TabIndex = 3;
			tbCode.TextChanged += Control_Changed;
			Controls.Add(new Label { Text = "Поставщик:", AutoSize = true, Location = new Point(12, 36) });
			Controls.Add(new Label { Text = "Код:", AutoSize = true, Location = new Point(12, 63) });
			Controls.Add(seContractor);
			Controls.Add(tbCode);
		}

		protected override bool ValidateControls(out string pMessage)
		{
			if (!base.ValidateControls(out pMessage))
				return false;

			// An Id of 0 means no supplier was chosen. The first check that fails focuses its
			// control, if that control can take focus, and returns its message.
			if (seContractor.Id == 0)
			{
				if (seContractor.CanFocus) seContractor.Focus();
				pMessage = "Не выбран поставщик.";
				return false;
			}
			// A code made only of spaces also fails. Controls2Item trims the code before storing
			// it.
			if (string.IsNullOrWhiteSpace(tbCode.Text))
			{
				if (tbCode.CanFocus) tbCode.Focus();
				pMessage = "Не заполнен код.";
				return false;
			}
			return true;
		}

		protected override void Item2Controls()
		{
			base.Item2Controls();
			seContractor.Id = EditedItem.ID_CONTRACTOR;
			tbCode.Text = EditedItem.CODE;
		}

		protected override void Controls2Item()
		{
			base.Controls2Item();
			EditedItem.ID_CONTRACTOR = seContractor.Id;
			EditedItem.CODE = tbCode.Text.Trim();
		}

		private void Control_Changed(object sender, EventArgs e)
		{
			// Changes are recorded only while mIsCanChangeSysFlags is set; at other times,
			// changing the controls leaves mHasChanges as it is.
			if (mIsCanChangeSysFlags)
				mHasChanges = true;
		}
	}
}
