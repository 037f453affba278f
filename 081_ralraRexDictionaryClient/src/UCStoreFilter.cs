using System.Windows.Forms;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Фильтр списка складов, как его ищут на форме выбора склада (UCStoreFilter2 - он же).
    /// Изменения фильтра между BeginUpdate и EndUpdate обновляют список один раз, в EndUpdate.
    /// </summary>
    public abstract class UCStoreFilter : UserControl
    {
        private int updateLevel;

        /// <summary>
        /// Только склады своих организаций.
        /// </summary>
        public abstract bool IsSelf { get; set; }

        protected bool IsUpdating
        {
            get { return updateLevel > 0; }
        }

        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            if (updateLevel > 0 && --updateLevel == 0)
                RefreshList();
        }

        /// <summary>
        /// Обновляет список по фильтру.
        /// </summary>
        protected abstract void RefreshList();
    }
}
