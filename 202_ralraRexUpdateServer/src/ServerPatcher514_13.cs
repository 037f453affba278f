/*
 * Database patch tied to version 2.1.0.514.13, which DbPatcher runs after an update from an older
 * version. It loads every UI metadata object and looks in each for the repricing toolbar button
 * with one fixed Id. It renames that button's codes to Revaluation, inserts a new
 * RevaluationRequest button just before it, and saves that UI.
 */
using System;
using System.Collections.Generic;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Версия 514.13
    /// </summary>
    internal class ServerPatcher514_13 : IDbPatcher
    {
        readonly VersionNumber _version;

        public ServerPatcher514_13()
        {
            _version = VersionNumber.Create("2.1.0.514.13");
        }

        public VersionNumber Version
        {
            get { return _version; }
        }

        public void AfterUpdate()
        {
            var bl = new MetaInterfaceStoreDb_BL();
            List<MetaTypedObject> list = bl.LoadList(EMetaType.UI);
            // The foreach casts each loaded object to MetaUserInterface, so an object of another
            // type in the list would throw InvalidCastException.
            foreach (MetaUserInterface ui in list)
            {
                MetaActionAppButton pricingButton = null;
                foreach (MetaActionAppButton button in ui.ToolBarButtons)
                {
                    // Both the code and the Id must match, and the first matching button ends the
                    // search.
                    if (button.ButtonCode == "repricing" && button.Id == "c9624391-1239-44fa-be7c-67dd6e79c90e")
                    {
                        pricingButton = button;
                        break;
                    }
                }

                if (pricingButton != null)
                {
                    pricingButton.Mnemocode = "Revaluation";
                    // Renaming the code also means a rerun finds nothing, since the search looks
                    // for "repricing". This keeps the patch from adding a second request button.
                    pricingButton.ButtonCode = "Revaluation";

                    MetaActionAppButton requestButton = new MetaActionAppButton();
                    requestButton.Id = "ccffe9fb-12d8-4dc7-bbdc-182dea98607d";
                    requestButton.Text = "Заявки на переоценку";
                    requestButton.ToolTip = "Заявки на переоценку";
                    requestButton.Mnemocode = "RevaluationRequest";
                    requestButton.ButtonCode = "RevaluationRequest";
                    requestButton.ShortKey = System.Windows.Forms.Shortcut.None;
                    requestButton.AutoSize = true;
                    requestButton.ToolBarKind = EToolBarKind.Normal;
                    requestButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                    requestButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
                    requestButton.ActionButton = EActionButtonApp.AppForm;
                    requestButton.FormKind = EFormKind.ObjectGrid;

                    requestButton.PluginCode = "REVALUATION_REQUEST";

                    // Inserting at the old index puts the new button at that position and shifts
                    // the Revaluation button one place right. For example, index 3 gives the
                    // request button at 3 and Revaluation at 4.
                    int pricingIndex = ui.ToolBarButtons.IndexOf(pricingButton);
                    ui.ToolBarButtons.Insert(pricingIndex, requestButton);

                    // Only UIs that contained the button are saved.
                    bl.Save(ui);
                }
            }
        }
    }
}
