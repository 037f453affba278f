/*
 * A small panel inside the settings editor that links a contractor to one of its stores. The
 * constructor lists contractors from dbo.CONTRACTOR, leaving out those already keyed in the
 * editor's ContractorsStores. Picking a contractor reloads the store list for it. Submit adds the
 * pair to the editor's grid, saves and removes the panel, while cancel only removes it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    public partial class ImportDigitalInvoiceSettingsAddContectorStore : UserControl
    {
        private ImportDigitalInvoiceSettingsEditor _parent;
        public ImportDigitalInvoiceSettingsAddContectorStore(ImportDigitalInvoiceSettingsEditor parent)
        {
            InitializeComponent();
            _parent = parent;
            // This must follow the _parent assignment, because the filter reads _parent._settings.
            FillContragentComboBox();
        }

        private void buttonCancell_Click(object sender, EventArgs e)
        {
            _parent.Controls.Remove(this);
        }

        private void FillContragentComboBox()
        {
            using (var command = CustomDataService.ExecText("select ID_CONTRACTOR, NAME, ID_CONTRACTOR_GLOBAL from dbo.CONTRACTOR"))
            {
                using (var dataset = command.AsDataSet())
                {
                    foreach (System.Data.DataRow contragent in dataset.Tables[0].Rows)
                    {
                        // The casts need all three columns to be non-null, since a DBNull value
                        // throws on the cast.
                        Contragent c = new Contragent((long)contragent["ID_CONTRACTOR"], contragent["NAME"].ToString(), (Guid)contragent["ID_CONTRACTOR_GLOBAL"]);
                        // The match goes through Contragent.Equals, which compares Name and
                        // ImportProvider. ImportProvider is null here, so only existing keys with
                        // the same name and a null provider hide the row.
                        if (!_parent._settings.ContractorsStores.ContainsKey(c))
                        {
                            contragentComboBox.Items.Add(c);
                        }
                    }
                    
                }
            }
        }

        private void contragentComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Contragent contragent = (Contragent)contragentComboBox.SelectedItem;
            using (var command = CustomDataService.ExecText("select ID_STORE, NAME, ID_STORE_GLOBAL from dbo.STORE where ID_CONTRACTOR=@idContractor", new SqlParameter("@idContractor", contragent.Id)))
            {
                using (var dataset = command.AsDataSet())
                {
                    // Clearing drops the previous contractor's stores, so only stores of the
                    // current pick remain.
                    storeComboBox.Items.Clear();
                    foreach (System.Data.DataRow store in dataset.Tables[0].Rows)
                    {
                        storeComboBox.Items.Add(new Storage((long)store["ID_STORE"], store["NAME"].ToString(), (Guid)store["ID_STORE_GLOBAL"]));
                    }

                }
            }
        }

        private void buttonSubmit_Click(object sender, EventArgs e)
        {
            // If either box has no selection, the click does nothing.
            if (contragentComboBox.SelectedItem != null && storeComboBox.SelectedItem != null)
            {
                _parent.dataGridViewContractorStore.Rows.Add(new object[] { contragentComboBox.SelectedItem as Contragent, storeComboBox.SelectedItem as Storage });
                _parent.SaveSettings();
                _parent.Controls.Remove(this);
            }
        }

    }
}
