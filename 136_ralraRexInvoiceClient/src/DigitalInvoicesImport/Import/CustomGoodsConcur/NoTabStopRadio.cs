/*
 * Radio button that never keeps TabStop on: whenever TabStop becomes true, it is switched back to
 * false.
 */
using System;
using System.Windows.Forms;
using ralraRex.Client.Core;
using ralraRex.MetaData;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
	/// <summary>
	/// RadioButton с возможностью запрета переходов по элементу Tab.
	/// </summary>
	public class NoTabStopRadio : System.Windows.Forms.RadioButton
	{
		#region Fields

		/// <summary>
		/// Флаг.
		/// </summary>
		bool inside = false;

		#endregion

		#region Control Event handling

		protected override void OnTabStopChanged(EventArgs e)
		{
			// The inside flag blocks re-entry, because resetting TabStop below raises this handler
			// again.
			if (this.inside)
				return;
			try
			{
				this.inside = true;
				// Listeners see the change before the reset.
				base.OnTabStopChanged(e);
				if (this.TabStop)
					this.TabStop = false;
			}
			finally
			{
				this.inside = false;
			}
		}

		#endregion
	}
}
