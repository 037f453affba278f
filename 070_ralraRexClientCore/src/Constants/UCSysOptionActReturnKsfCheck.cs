/*
 * Edits a system option stored as XML: an on/off flag and a day count from 1 to 99, written
 * through Control2Object and read back through Object2Control. The checkbox handler enables the
 * day count and its label only while the option is on.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionActReturnKsfCheck : UserControl, ISysOptionEditor
	{
		public UCSysOptionActReturnKsfCheck()
		{
			InitializeComponent();
		}

		public UserControl Control => this;

		public Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
			var SysOptionData = new ActReturnKsfCheck()
			{
				IsActive = checkBoxActive.Checked,
				PeriodDays = (int)numericDays.Value
			};
			item.VALUE = Kz.Xml<ClearXml>.AsString(SysOptionData);
		}

		public void Object2Control(SYS_OPTION item)
		{
			var SysOptionData = Kz.Xml<ClearXml>.As<ActReturnKsfCheck>(!string.IsNullOrWhiteSpace(item.VALUE) ? item.VALUE : "<ActReturnKsfCheck/>");
			checkBoxActive.Checked = SysOptionData.IsActive;
			// Values outside 1–99, such as 0 from an empty option, become 6, because the
			// NumericUpDown rejects values outside its Minimum and Maximum.
			numericDays.Value = SysOptionData.PeriodDays > 0 && SysOptionData.PeriodDays < 100 ? SysOptionData.PeriodDays : 6;

			// CheckedChanged fires only when Checked actually changes, so the enabled state is
			// synced explicitly here.
			СheckBoxActiveCheckedChanged(null, EventArgs.Empty);
		}

		private void СheckBoxActiveCheckedChanged(object sender, EventArgs e)
		{
			numericDays.Enabled = labelDays.Enabled = checkBoxActive.Checked;
		}
	}
}
