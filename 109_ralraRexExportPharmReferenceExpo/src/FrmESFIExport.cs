/*
 * Sets up the export form for the ESFI target. The constructor fixes the pharmacy to the
 * organisation's own contractor record, fills the export directory from that record's ESFI path
 * and locks the contractor field, then builds an ESFIExporter over the base form's background
 * worker. The export directory is saved to the registry under a fixed key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    public class FrmESFIExport : ralraRex.Export.PharmReferenceExport.Client.FrmExportBase
    {
        /// <summary>
        /// Ключ реестра, в котором хранится путь, куда были экспортированны данные.
        /// </summary>
        private const string SC_DIR_REGISTRY_KEY = "ralraRex.Export.PharmReferenceExport.Client.FrmESFIExport.ExportDir";

        public FrmESFIExport()
        {
            this.Text += " в ЕСФИ";
            label1.Text = "Аптека:";

            CONTRACTOR_BL contractorBL = (CONTRACTOR_BL)ralraRex.Common.BLProvider.Instance.GetBL(typeof(CONTRACTOR_BL));
            CONTRACTOR selfContractor = contractorBL.GetSelfContractor1();
            // If no own contractor is found, the contractor and directory keep the base form's
            // values, but the contractor controls are still locked below.
            if (selfContractor != null)
            {
                SetContractor(selfContractor.ID_CONTRACTOR, selfContractor.NAME);
                txtExportDirectory.Text = selfContractor.ESFI_EXPORT_PATH;
            }
            // Hiding the picker button and styling the textbox like a label leaves the user no way
            // to pick another pharmacy.
            btnContractor.Visible = false;
            txtContractor.Enabled = false;
            txtContractor.BackColor = this.BackColor;
            txtContractor.BorderStyle = BorderStyle.None;

            _exporter = new ESFIExporter(_exportBw, this);
        }


        /// <summary>
        /// Делает запись в реестр, в которой фиксурует путь, в который были
        /// загружены данные.
        /// </summary>
        private void OnExportDirChanged(object sender, EventArgs e)
        {
            // This saves the _exportDirectory field, not the textbox text, under
            // SC_DIR_REGISTRY_KEY.
            Utils.RegistrySave(SC_DIR_REGISTRY_KEY, _exportDirectory);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmESFIExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(367, 257);
            this.Name = "FrmESFIExport";
            this.Load += new System.EventHandler(this.FrmESFIExport_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void FrmESFIExport_Load(object sender, EventArgs e)
        {

        }
    }
}
