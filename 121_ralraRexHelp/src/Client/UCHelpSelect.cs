/*
 * Selector control for the "HELP" plugin dictionary that keeps the Help business object for the
 * chosen row. When the selected value changes, it loads that row in edit mode before asking the
 * base class. If the base class cancels the change, it puts back the object it held before.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Help.BusinessObjects;

namespace ralraRex.Help.Client
{
	public class UCHelpSelect : MetaPluginDictionarySelectControl
	{
		private BusinessObjects.Help _help;

		public UCHelpSelect()
		{
		}

		public override string PluginMnemocode
		{
			get
			{
				return "HELP";
			}
		}

		public BusinessObjects.Help Help
		{
			get
			{
				return _help;
			}
		}

		protected override bool OnCancelValueChanging(DataRowItem value)
		{
			// Сохраняем текущий документ
			BusinessObjects.Help peremDocOld = _help;

			// загружаем изменения
			_help = (BusinessObjects.Help)new HelpController().Load(value, EEditMode.Edit);

			bool result = base.OnCancelValueChanging(value);
			// если отказались от изменений
			if (result)
			{
				// получим предыдущее состояние
				_help = peremDocOld;
			}
			return result;
		}


		protected override bool OnBeforePluginShow()
		{

			bool res = base.OnBeforePluginShow();
			if (!res)
			{
				return false;
			}


			return true;
		}


	}
}
