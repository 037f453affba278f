/*
 * Restores an archived Перемещение ДС entry through the shared dictionary restore action, using
 * this dictionary's configuration. It then reloads the grid to show the restored entry.
 */
using System.Data;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MovementReason.Actions
{
    /// <summary>
    /// Действие "Разархивировать" для справочника Перемещение ДС
    /// </summary>
    class MovementReasonRestoreAction : DictionaryRestoreAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);

            // The reload follows the base restore, so the refreshed grid includes the restored
            // row.
            gridController.RefreshData();
        }

        public MovementReasonRestoreAction()
            : base(new MovementReasonDictionaryConfiguration()) { }

    }
}
