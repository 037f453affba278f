using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Request.Server;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Контроллер заявки: смена состояния заявки из списка (удаление, восстановление, проведение,
    /// отмена проведения) и создание перемещений по проведённой заявке.
    /// </summary>
    public partial class RequestObjectController
    {
        private readonly REQUEST_BL _bl = new REQUEST_BL();

        public void Delete(DataRowItem item)
        {
            _bl.Delete(item);
        }

        public void Restore(DataRowItem item)
        {
            _bl.Restore(item);
        }

        public void Proc(DataRowItem item)
        {
            _bl.Proc(item);
        }

        public void UnProc(DataRowItem item)
        {
            _bl.UnProc(item);
        }

        /// <summary>
        /// Перемещения по строкам заявки; итог (сколько создано, для скольких строк не нашлось
        /// партий) показывается пользователю.
        /// </summary>
        public void MakeMovementsByRequest(DataRowItem item)
        {
            int movementsCreatedCount;
            int noLotCount;
            _bl.MakeMovementsByRequest(item.Guid, out movementsCreatedCount, out noLotCount);

            string message = string.Format("Создано перемещений: {0}", movementsCreatedCount);
            if (noLotCount > 0)
                message += string.Format("\nНе найдены партии для строк заявки: {0}", noLotCount);
            MessageBox.Show(message, "Перемещения по заявке", MessageBoxButtons.OK,
                noLotCount > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }
    }
}
