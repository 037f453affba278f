/*
 * Serves as the shared base for contractor form actions: the edit mode fixed at construction
 * decides both how the contractor form opens and when the action is enabled. Execute shows the
 * form modally over the plugin form and reloads the grid on OK.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class EditFormAction : PluginAction
    {
        private readonly EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        public override void Execute(IGridController gridController, DataRow row)
        {
            // Any exception from building or showing the form is logged and swallowed, so the grid
            // stays usable.
            try
            {
                using (var contractorForm = new ContractorForm())
                {
                    contractorForm.InitForm(new IDocumentsFormToMetaPluginAdapter(gridController), editMode);
                    contractorForm.ShowDialog(gridController.PluginForm);

                    if (contractorForm.DialogResult == DialogResult.OK)
                    {
                        gridController.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A catalog id of -1 disables every mode before the mode is checked.
            if (gridController.PluginForm.CatalogId == -1)
            {
                return false;
            }

            switch (editMode)
            {
                case EEditMode.emAdd:
                    return ContractorSecurity.CanAddContractor(gridController);
                case EEditMode.emEdit:
                    // Edit needs a row with a nonzero id; a row whose RowId is 0 gives false.
                    return row != null && gridController.RowId(row) != 0;
                case EEditMode.emCopy:
                    return row != null && gridController.RowId(row) != 0 && ContractorSecurity.CanCopyContractor(gridController, row);
                case EEditMode.emView:
                    return row != null;
                default:
                    // An unhandled mode throws instead of returning false.
                    throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", editMode.ToString()));
            }
        }
    }
}
