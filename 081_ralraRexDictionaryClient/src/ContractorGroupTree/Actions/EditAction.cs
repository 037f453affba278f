using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using ralraRex.MetaData.Client.Component;
using System.Data;
using ralraRex.Dictionary.Client.Contractor.Actions;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.ContractorGroupTree.Actions
{
    /// <summary>
    /// Редактирование группы контрагентов
    /// </summary>
    class EditAction : IPluginGridAction
    {
        /// <summary>
        /// Выполнение команды
        /// </summary>
        /// <param name="gridController">Грид</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // Edit mode: the dialog does nothing when no group is selected.
            EditFormAction editor = new EditFormAction(EEditMode.Edit);
            editor.Execute(gridController, row);
        }

        /// <summary>
        /// Выполнение проверки, можно ли выполнять команду
        /// </summary>
        /// <returns>Можно ли выполнять команду</returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only requires a selected group; edit rights are applied later inside the dialog
            // rather than disabling the command.
            return ContractorSecurity.SelectedGroup(gridController) > 0;
        }
    }
}
