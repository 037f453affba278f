/*
 * Generic edit action: it opens the configured edit form in Update mode and reloads the grid when
 * the dialog closes with OK.
 */
using ralraRex.Controls.Windows;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    internal class DictionaryEditAction : DictionaryBaseAction    
    {
        public DictionaryEditAction(DictionaryActionConfiguration c) :
            base(c)
        { }

        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                using (DialogBase d = Configuration.CreateNewEditForm())
                {
                    // The form loads the record itself through the adapter, as
                    // AssortmentPlanCorrectionForm does with CurrentMasterId; cancelling leaves
                    // the grid as it is.
                    d.InitForm(new IDocumentsFormToMetaPluginAdapter(gridController), EEditMode.Update);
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
            // Unlike add and copy, CatalogId is not checked here, and rows with DATE_DELETED set
            // are allowed too.
            if (row != null)
                return true;
            return false;
        }
    }
}
