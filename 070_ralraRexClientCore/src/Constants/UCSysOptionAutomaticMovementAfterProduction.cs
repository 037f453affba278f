/*
 * Edits the system option for automatic movement after production: an enabled flag and a
 * store-type Guid, serialized with ObjectXmlSerializer. Object2Control parses the stored XML,
 * falling back to a default instance when parsing fails. It fills both controls with their change
 * handlers detached and then applies SetControlsState once. After that, checkbox and store-type
 * changes each re-run SetControlsState to enable the selector and restore its prompt text.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionAutomaticMovementAfterProduction : UserControl, ISysOptionEditor
	{
		public UCSysOptionAutomaticMovementAfterProduction()
		{
			InitializeComponent();
		}

		public UserControl Control { get { return this; } }

		public Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
			AutomaticMovementAfterProduction sysOption = new AutomaticMovementAfterProduction
			{
				Enabled = chkEnabled.Checked,
				IdStoreGlobal = ucStoreType.Guid
			};

			// Only the inner XML of the serialized document is stored, and getParsedValue loads
			// that text back.
			item.VALUE = ObjectXmlSerializer.ToXml(sysOption).InnerXml;
		}

		public void Object2Control(SYS_OPTION item)
		{
			try
			{
				// getParsedValue already reports parse errors and returns null, so a default
				// instance keeps the controls filled.
				AutomaticMovementAfterProduction sysOption = getParsedValue(item.VALUE) ?? new AutomaticMovementAfterProduction();

				// Handlers are detached while loading so SetControlsState is not run midway, with
				// the selector still holding its previous Guid.
				chkEnabled.CheckedChanged -= new EventHandler(chkEnabled_CheckedChanged);
				chkEnabled.Checked = sysOption.Enabled;
				chkEnabled.CheckedChanged += new EventHandler(chkEnabled_CheckedChanged);

				ucStoreType.ValueChanged -= new EventHandler(ucStoreType_ValueChanged);
				ucStoreType.Guid = sysOption.IdStoreGlobal;
				ucStoreType.ValueChanged += new EventHandler(ucStoreType_ValueChanged);

				SetControlsState();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Не удалось получить значение системной константы" + Environment.NewLine + ex.Message, "Автоматическое перемещение после производства", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void chkEnabled_CheckedChanged(object sender, EventArgs e)
		{
			SetControlsState();
		}

		private void SetControlsState()
		{
			ucStoreType.Enabled = chkEnabled.Checked;
			// With no store type chosen, the selector shows the same prompt text as the designer
			// sets.
			if (ucStoreType.Guid == Guid.Empty)
				ucStoreType.Text = "Выберите тип склада";
		}

		public class AutomaticMovementAfterProduction
		{
			[XmlProperty("ENABLED")]
			public bool Enabled { get; set; }

			[XmlProperty("ID_STORE_TYPE_GLOBAL")]
			public Guid IdStoreGlobal { get; set; }
		}

		/// <summary>
		/// Shows the error itself and returns null on any load or deserialization failure, leaving
		/// the fallback to the caller.
		/// </summary>
		public AutomaticMovementAfterProduction getParsedValue(string value)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(value);

				return (AutomaticMovementAfterProduction)ObjectXmlSerializer.FromXml(doc, typeof(AutomaticMovementAfterProduction));
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Не удалось получить значение системной константы" + Environment.NewLine + ex.Message, "Автоматическое перемещение после производства", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
		}

		private void ucStoreType_ValueChanged(object sender, EventArgs e)
		{
			SetControlsState();
		}
	}
}
