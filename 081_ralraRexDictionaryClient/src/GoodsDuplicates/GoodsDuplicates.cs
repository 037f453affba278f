using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
    /// <summary>
	/// Сводный каталог
	/// </summary>
    public class GoodsDuplicates : IPluginModule
    {
        #region IPluginModule Members

        /// <summary>
        /// Метод, выполняемый при срабатывании события левого меню
        /// </summary>
        public void Execute()
        {
            // Opens the duplicate search editor in create mode with an empty row, since there is
            // no existing record to edit.
            var controller = new GoodsDuplicatesController();
            controller.Edit(new ralraRex.MetaData.Client.DataRowItem(), EEditMode.Create);
        }

        #endregion
    }
}
