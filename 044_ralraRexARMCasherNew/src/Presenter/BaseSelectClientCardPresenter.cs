/*
 * Wraps the discount-card selection dialog. The constructor hooks the view's refresh, Enter and F2
 * events to virtual handlers that do nothing here, and registers F2 as a hot key. ShowView presets
 * the search text and runs the dialog modally, returning true only for OK; DiscountCard then reads
 * the view's current row.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Presenter
{
	public abstract class BaseSelectClientCardPresenter : IDisposable
	{
		protected FrmSelectDiscountCard View
		{
			get;
			set;
		}

		public DISCOUNT2_CARD_POLICY DiscountCard => View.Current;

		public bool ShowView(string searchMask)
		{
			View.SearchText = searchMask;
			var dr = View.ShowDialog();
			return (dr == DialogResult.OK);

		}		

		protected virtual void OnRefreshClick(object sender, EventArgs e)
		{
		}

		protected virtual void OnEnterClick(object sender, EventArgs e)
		{
		}

		protected virtual void OnPressF2(object sender, EventArgs e)
		{

		}

		public BaseSelectClientCardPresenter(FrmSelectDiscountCard view)
		{
			View = view;
			View.RefreshClick += OnRefreshClick;
			View.EnterClick += OnEnterClick;
			View.PressF2 += OnPressF2;

			var regKeys = new Dictionary<Keys, string>();
			regKeys.Add(Keys.F2, "Владелец ДК");
			View.RegHotKeys(regKeys);
		}


		public void Dispose()
		{
			if (View != null && !View.Disposing && !View.IsDisposed)
			{
				View.Dispose();
			}
		}
	}
}
