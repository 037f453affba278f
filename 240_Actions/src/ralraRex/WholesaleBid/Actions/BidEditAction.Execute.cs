using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.WholesaleBid.Data.Managers;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidEditAction
    {
        /// <summary>
        /// Заявка строки читается из базы со строками и открывается в форме заявки; по OK
        /// сохраняется, и строка таблицы перечитывается.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            WHOLESALE_BID bid = new WholesaleBidDataManager().GetById(gridController.RowGuid(row), true);
            if (bid == null)
            {
                // Заявку уже удалили: таблица перечитывается без неё.
                Logger.ShowInfo("Заявка не найдена");
                gridController.RefreshData();
                return;
            }
            if (BidEditForm.Edit(bid))
                gridController.RefreshRow();
        }
    }
}
