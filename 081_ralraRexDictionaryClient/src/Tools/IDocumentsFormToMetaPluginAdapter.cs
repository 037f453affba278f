using ralraRex.Interfaces;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Tools
{
    /// <summary>
    /// Список документов формы редактирования (IDocumentsForm) поверх грида плагина: текущая
    /// строка, переходы к предыдущей и следующей строке и обновление строки после сохранения.
    /// </summary>
    public class IDocumentsFormToMetaPluginAdapter : IDocumentsForm
    {
        private readonly IGridController gridController;

        public IDocumentsFormToMetaPluginAdapter(IGridController gridController)
        {
            this.gridController = gridController;
        }

        /// <summary>
        /// Грид, из которого открыта форма.
        /// </summary>
        public IGridController MasterGrid
        {
            get { return gridController; }
        }

        public long CurrentMasterId
        {
            get { return gridController.RowId(); }
        }

        public bool IsFirstMasterRow
        {
            get { return gridController.IsFirstItem; }
        }

        public bool IsLastMasterRow
        {
            get { return gridController.IsLastItem; }
        }

        public void PrevDocument()
        {
            gridController.PrevItem();
        }

        public void NextDocument()
        {
            gridController.NextItem();
        }

        /// <summary>
        /// Перечитывает строку сохраненного объекта (по его идентификатору, если он известен),
        /// иначе - текущую строку грида.
        /// </summary>
        public void MasterRowUpdate(object item)
        {
            IBusinessObjectMembers members = item as IBusinessObjectMembers;
            if (members != null && members.BusinessObjectId != 0)
                gridController.RefreshRow(members.BusinessObjectId);
            else
                gridController.RefreshRow();
        }
    }
}
