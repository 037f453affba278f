/*
 * Lets the user pick one of three request export formats and the options tied to each, remembers
 * the choices between runs, and exposes them to the caller through read-only properties. OnLoad
 * restores the saved checkbox, price name, format and contractor id through RegistryLoad, and the
 * Next button's click handler writes the same four values back through RegistrySave. Each format's
 * radio handler enables only the control that format uses. The Garterex handler and
 * csContractor_OnValueChanged keep Next disabled until a contractor is chosen.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx;

namespace ralraRex.Request.Client
{
    public partial class FormExport : Form
    {
        public FormExport()
        {
            InitializeComponent();

            // Next also has DialogResult.OK set, so this save runs on the same click that gives
            // the dialog its OK result.
            this.buttonNext.Click += new EventHandler(ButtonNextClick);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            checkUnloadAllSupplierCodes.Checked = RegistryLoad(nameof(checkUnloadAllSupplierCodes)) == "1";

            tbPriceName.Text = RegistryLoad(nameof(tbPriceName));

            // The value name is the enum's type name, RequestExportType, so for a FormExport the
            // full name is "FormExport_RequestExportType".
            string strExportTypeChoice = RegistryLoad(ExportTypeChoice.GetType().Name);
            if (!string.IsNullOrEmpty(strExportTypeChoice))
            {
                // Assigning the property checks the matching radio button, whose CheckedChanged
                // handler then enables that format's controls.
                ExportTypeChoice = (RequestExportType) Enum.Parse(typeof(RequestExportType), strExportTypeChoice);
            }

            // This runs after the export type is restored, so the Garterex handler has already set
            // buttonNext from the old id. csContractor_OnValueChanged re-checks it.
            string strIdContractor = RegistryLoad(nameof(csContractor));
            if (!string.IsNullOrEmpty(strIdContractor))
            {
                // A stored value that does not parse leaves idContractor at 0, which the Garterex
                // check treats as no contractor chosen.
                long.TryParse(strIdContractor, out long idContractor);
                csContractor.IdContractor = idContractor;
            }
        }

        void ButtonNextClick(object sender, EventArgs e)
        {
            RegistrySave(nameof(checkUnloadAllSupplierCodes), checkUnloadAllSupplierCodes.Checked ? "1" : "0");

            RegistrySave(ExportTypeChoice.GetType().Name, ExportTypeChoice.ToString());

            RegistrySave(nameof(tbPriceName), tbPriceName.Text);

            RegistrySave(nameof(csContractor), csContractor.IdContractor.ToString());
        }

        void RegistrySave(string valueName, string strValue)
        {
            ralraRex.MetaData.Core.Utils.RegistrySave(string.Format("{0}{1}", Prefix, valueName), strValue);
        }

        string RegistryLoad(string valueName)
        {
            return ralraRex.MetaData.Core.Utils.RegistryLoad(string.Format("{0}{1}", Prefix, valueName), null);
        }

        /// <summary>
        /// Every registry value name starts with the form's runtime type name and an underscore,
        /// e.g. "FormExport_tbPriceName".
        /// </summary>
        string Prefix
        {
            get { return string.Format("{0}_", this.GetType().Name); }
        }

        public RequestExportType ExportTypeChoice
        {
            get
            {
                // The buttons are tested in this order, and if none is checked the result is None.
                if (rbExport_brareLix.Checked) return RequestExportType.BrareLix;
                if (rbExport_eZakaz.Checked) return RequestExportType.EZakaz;
                if (radioButtonGarterex.Checked) return RequestExportType.GarterexZakaz;
                return RequestExportType.None;
            }
            // Each button is set from its own comparison, so setting None unchecks all three.
            set
            {
                rbExport_brareLix.Checked = RequestExportType.BrareLix == value;

                rbExport_eZakaz.Checked = RequestExportType.EZakaz == value;

                radioButtonGarterex.Checked = RequestExportType.GarterexZakaz == value;
            }
        }

        public string PriceName
        {
            get { return tbPriceName.Text; }
        }

        public long ContractorId
        {
            get { return csContractor.IdContractor; }
        }

        public bool UnloadAllSupplierCodes
        {
            get { return checkUnloadAllSupplierCodes.Checked; }
        }

        private void rbExport_eZakaz_CheckedChanged(object sender, EventArgs e)
        {
            tbPriceName.Enabled = rbExport_eZakaz.Checked;
        }

        private void radioButtonGarterex_CheckedChanged(object sender, EventArgs e)
        {
            csContractor.Enabled = radioButtonGarterex.Checked;
            // Next stays disabled while Garterex is chosen and the contractor id is 0.
            buttonNext.Enabled = radioButtonGarterex.Checked == false || csContractor.IdContractor != 0; // обязательно для выбора
        }

        private void rbExport_brareLix_CheckedChanged(object sender, EventArgs e)
        {
            checkUnloadAllSupplierCodes.Enabled = rbExport_brareLix.Checked;
        }

        private void csContractor_OnValueChanged(object sender, EventArgs e)
        {
            buttonNext.Enabled = radioButtonGarterex.Checked == false || csContractor.IdContractor != 0; // обязательно для выбора
        }
    }
}
