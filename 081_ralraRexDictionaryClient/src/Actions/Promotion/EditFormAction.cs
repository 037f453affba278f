/*
 * Opens the promotion form as a modal dialog over the grid's plugin form and reloads the grid when
 * the dialog closes with OK. The edit mode passed to the constructor drives both the form's
 * initialisation and IsEnabled, which handles only the view mode. ViewAction fixes the mode to
 * view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.Client.Tools;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Actions.Promotion
{
    public class EditFormAction : PluginAction 
    {
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            try
            {
                // The using block disposes the form once the dialog closes, whatever its result.
                using (PromotionForm editForm = new PromotionForm())
                {                    
                    editForm.InitForm(gridController, editMode);
                    editForm.ShowDialog((System.Windows.Forms.Form)gridController.PluginForm);

                    if (editForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        gridController.RefreshData();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while opening or running the form is only logged, and the grid is not
                // refreshed.
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Клиентские справочники не редактируются из-под поставщиков
            if (gridController.PluginForm.CatalogId == -1L) return false;

            switch (editMode)
            {
                case EEditMode.VIEW:                    
                    return true;                    
                default:
                    // Any mode other than view throws here, so an action built with another mode
                    // fails its enabling check.
                    throw new Exception(string.Format("Метод IsEnabled() не определён для режима {0}!", editMode.ToString()));                    
            }
        }
    }


    public class ViewAction : EditFormAction
    {
        public ViewAction() : base(EEditMode.VIEW) { }
    }
}
