/*
 * Selection control for internet order sources. When the chosen row is about to change, it loads
 * the full object for the new row through InternetOrderSourceController in edit mode and stores it
 * in the field behind InternetOrderSource. If the base class cancels the change, the object loaded
 * before is put back, so the property still matches the row that stays selected.
 */
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ralraRex.CommonEx.Controls;
using ralraRex.InternetOrder.InternetOrderSource.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using InternetOrderSourceBusinessObjects = ralraRex.InternetOrder.InternetOrderSource.BusinessObjects;

namespace ralraRex.InternetOrder.InternetOrderSource.Client
{
	/// <summary>
	/// Текущий плагин.
	/// </summary>
	public class UCInternetOrderSourceSelect : MetaPluginDictionarySelectControl
	{		
		private InternetOrderSourceBusinessObjects.InternetOrderSource internetOrderSource;
		public override string PluginMnemocode
		{
			get
			{
				return "INTERNET_ORDER_SOURCE";
			}
		}

		/// <summary>
		/// Выбранный объект.
		/// </summary>
		public InternetOrderSourceBusinessObjects.InternetOrderSource InternetOrderSource
		{
			get { return internetOrderSource; }
		}

		/// <summary>
		/// Returns the base result. A true result cancels the change, so tmp, saved beforehand,
		/// replaces the object just loaded for the rejected row.
		/// </summary>
		protected override bool OnCancelValueChanging(ralraRex.MetaData.Client.DataRowItem value)
		{
			InternetOrderSourceBusinessObjects.InternetOrderSource tmp = internetOrderSource;
			internetOrderSource =
				(InternetOrderSourceBusinessObjects.InternetOrderSource)
				new InternetOrderSourceController().Load(value, EEditMode.Edit);
			bool res = base.OnCancelValueChanging(value);
			if (res)
			{
				internetOrderSource = tmp;
			}
			return res;
		}

		/// <summary>
		/// The result always equals the base result.
		/// </summary>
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
