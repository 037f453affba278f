/*
 * Generic add action. It creates the configured edit form, starts it in Insert mode against an
 * adapter over the grid controller and shows it modally over the plugin form. The grid is reloaded
 * only when the dialog ends with OK.
 */
using ralraRex.MetaData.Core;
using ralraRex.Controls.Windows;
using ralraRex.Interfaces;
using System.Windows.Forms;
using System.Data;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    /// <summary>
    /// Действие добавления записи в справочник
    /// </summary>
    internal class DictionaryAddAction : DictionaryBaseAction
    {
        public DictionaryAddAction(DictionaryActionConfiguration c) :
            base(c)
        { }

        public override void Execute(IGridController gridController, DataRow row)
        {
            using (DialogBase d = Configuration.CreateNewEditForm())
            {
                d.InitForm(new IDocumentsFormToMetaPluginAdapter(gridController), EEditMode.Insert);
                // The plugin form is cast to Form to act as the owner, so it must be a Windows
                // Forms form.
                d.ShowDialog((Form)gridController.PluginForm);
                if (d.DialogResult == DialogResult.OK)
                {
                    gridController.RefreshData();
                }
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Disabled while CatalogId is -1; no row is required.
            if (gridController.PluginForm.CatalogId != -1)
                return true;
            return false;
        }
    }
}
