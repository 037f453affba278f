using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Колонка с кнопками выбора и очистки; значение выбирает обработчик ActionButtonClick
    /// колонки (DataGridViewPopupColumn), который назначает форма.
    /// </summary>
    [Serializable]
    public class MetaGeColumnPopup : MetaGeColumn
    {
        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewPopupColumn();
        }
    }
}
