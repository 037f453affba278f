/*
 * Edits a system option that stores the mnemocode of one mail access point. Object2Control reads
 * the stored code from the option's XML value, reloads the combo box with access points whose
 * ACTIVE_PROTOCOL is "MAIL", and selects the matching point. Control2Object writes the selected
 * point's code back, wrapped in an XML Value element. Selecting a point shows its description in
 * the label, and the refresh button reloads the list.
 */
using ralraRex.BusinessObjects;
using ralraRex.CommonEx.AccessPoint;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionMailAccessPoint : UserControl, ISysOptionEditor
	{

		public UCSysOptionMailAccessPoint()
		{
			InitializeComponent();

			DescriptionLabel.Text = "";

			AccessPointBox.SelectedIndexChanged += AccessPointBoxOnSelectedIndexChanged;
		}

		#region ISysOptionEditor Members
		public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
			// With nothing selected the code is empty, so the stored value becomes
			// "<XML><Value></Value></XML>".
			var code = GetCurrentPointMnemocode();
			item.VALUE = string.Format("<XML><Value>{0}</Value></XML>", code);
		}

		public void Object2Control(SYS_OPTION item)
		{
			var currentCode = LoadCodeFromXml(item);
			// The list is reloaded before matching. A stored code that is not among the current
			// mail points therefore leaves the box with no selection, because ClearAll has already
			// reset it.
			var points = RefreshPointsList();
			if (!string.IsNullOrEmpty(currentCode))
			{
				var current = points.FirstOrDefault(p => p.MNEMOCODE == currentCode);
				if (current != null)
				{
					var indexof = AccessPointBox.Items.IndexOf(current);
					// Setting SelectedIndex raises SelectedIndexChanged, and that handler fills
					// the description label.
					AccessPointBox.SelectedIndex = indexof;
				}
			}
		}
		#endregion

		private string GetCurrentPointMnemocode()
		{
			var result = string.Empty;
			if (AccessPointBox.SelectedIndex >= 0)
			{
				var item = ((ACCESS_POINT)AccessPointBox.SelectedItem);
				result = item.MNEMOCODE;
			}

			return result;
		}
		private string LoadCodeFromXml(SYS_OPTION option)
		{
			var xmlDocument = new System.Xml.XmlDocument();
			// LoadXml throws if VALUE is not well-formed XML.
			xmlDocument.LoadXml(option.VALUE);
			return (string)ralraRex.MetaData.Server.ObjectXmlSerializer.FromXml(xmlDocument, typeof(string));
		}

		private void AccessPointBoxOnSelectedIndexChanged(object sender, EventArgs eventArgs)
		{
			if (AccessPointBox.SelectedIndex >= 0)
			{
				var point = ((ACCESS_POINT)AccessPointBox.SelectedItem);
				var description = point.DESCRIPTION;
				DescriptionLabel.Text = description;
			}
			else
			{
				DescriptionLabel.Text = "";
			}
		}

		private ACCESS_POINT[] RefreshPointsList()
		{
			// Any current selection and description are discarded before the list is refilled.
			ClearAll();
			var bl = new ACCESS_POINT_BL();
			var MailPoints = bl.List().Where(p => p.ACTIVE_PROTOCOL == "MAIL").ToArray();
			AccessPointBox.Items.AddRange(MailPoints);
			return MailPoints;
		}
		private void RefreshButton_Click(object sender, EventArgs e)
		{
			RefreshPointsList();
		}

		private void ClearAll()
		{
			AccessPointBox.Items.Clear();
			AccessPointBox.Text = "";
			AccessPointBox.SelectedIndex = -1;
			AccessPointBox.SelectedItem = null;
			DescriptionLabel.Text = "";
		}
	}
}
