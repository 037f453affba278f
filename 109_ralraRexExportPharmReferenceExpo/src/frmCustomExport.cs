using System;
using System.Windows.Forms;

using ralraRex.CommonEx;
using ralraRex.Common;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.Client
{
	/// <summary>
	/// Summary description for frmCustomExport.
	/// </summary>
	public class FrmCustomExport : FrmExportBase
	{
		const string SC_DIR_REGISTRY_KEY = "ralraRex.Export.PharmReferenceExport.Client.FrmCustomExport.ExportDir";

		public FrmCustomExport()
		{
			Text += " в текстовый файл";
			_exporter = new CustomExporter(_exportBw);
			// Restores the folder saved last time. Setting the text before the handler is attached
			// keeps the load from being saved straight back.
			txtExportDirectory.Text = Utils.RegistryLoad(SC_DIR_REGISTRY_KEY, null);
			txtExportDirectory.TextChanged += OnExportDirChanged;
		}

		private void OnExportDirChanged(object sender, EventArgs e)
		{
			// Saves _exportDirectory rather than the text box contents, so it relies on the base
			// form keeping that field in step with the text.
			Utils.RegistrySave(SC_DIR_REGISTRY_KEY, _exportDirectory);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrmCustomExport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.ClientSize = new System.Drawing.Size(367, 257);
			this.Name = "FrmCustomExport";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
