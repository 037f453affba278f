using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.ContractorGroupTree.Actions;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Contractor.Actions;
using System.Data;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.ContractorGroupTree.Actions
{
    /// <summary>
    /// Добавление группы контрагентов
    /// </summary>
    class AddAction : IPluginGridAction
    {
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="gridController">Грид</param>
        public void Execute(IGridController gridController, DataRow row)
        {
          // Add mode: the group selected in the tree becomes the parent of the new group.
          EditFormAction editor = new EditFormAction(EEditMode.Add);
          editor.Execute(gridController, row);
        }

        /// <summary>
        /// Выполнение проверки, можно ли выполнять команду
        /// </summary>
        /// <returns>Можно ли выполнять команду</returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Adding is governed only by the rights check; it does not require a selected group.
            return ContractorSecurity.CanAddGroup(gridController);
        }
    }
}
