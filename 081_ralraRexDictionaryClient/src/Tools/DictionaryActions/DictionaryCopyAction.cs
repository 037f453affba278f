/*
 * Generic copy action: it opens the configured edit form in Copy mode for the selected row and
 * reloads the grid when the dialog returns OK.
 */
using ralraRex.Controls.Windows;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    internal class DictionaryCopyAction : DictionaryBaseAction    
    {
        public DictionaryCopyAction(DictionaryActionConfiguration c) :
            base(c)
        { }

        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                using (DialogBase d = Configuration.CreateNewEditForm())
                {
                    // The row itself is not passed to the form. The form finds its source through
                    // the adapter, as AssortmentPlanCorrectionForm does with CurrentMasterId.
                    d.InitForm(new IDocumentsFormToMetaPluginAdapter(gridController), EEditMode.Copy);
                    d.ShowDialog((Form)gridController.PluginForm);
                    if (d.DialogResult == DialogResult.OK)
                    {
                        gridController.RefreshData();
                    }
                }
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Requires both a selected row and a CatalogId other than -1.
            if (gridController.PluginForm.CatalogId != -1 && row != null)
                return true;
            return false;
        }
    }
}
