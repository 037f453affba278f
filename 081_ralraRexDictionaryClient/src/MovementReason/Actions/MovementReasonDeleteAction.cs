/*
 * Deletes a Перемещение ДС entry through the shared dictionary delete action, set up with this
 * dictionary's configuration. It then reloads the grid so the grid reflects the deletion.
 */
using System.Data;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MovementReason.Actions
{
    /// <summary>
    /// Представляет реализацию действия "Удалить" для справочника Перемещение ДС
    /// </summary>
    internal class MovementReasonDeleteAction : DictionaryDeleteAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            base.Execute(gridController, row);

            // The reload runs only after the base delete returns, so the grid is read after the
            // change.
            gridController.RefreshData();
        }

        public MovementReasonDeleteAction()
            : base(new MovementReasonDictionaryConfiguration()) { }
    }
}
