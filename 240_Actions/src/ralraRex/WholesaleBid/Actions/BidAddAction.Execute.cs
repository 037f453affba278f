using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Actions
{
    public partial class BidAddAction
    {
        /// <summary>
        /// Новая заявка открывается в форме заявки; сохраняется и появляется в таблице только по OK.
        /// Номер пустой: его присваивает сервер при сохранении.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            var bid = new WHOLESALE_BID
            {
                ID_WHOLESALE_BID = Guid.NewGuid(),
                BID_DATE = DateTime.Now,
                BID_NUMBER = "",
                IS_AUTO = false,
                Status = BidStatus.Created,
                Items = new List<WHOLESALE_BID_ITEM>()
            };
            if (BidEditForm.Edit(bid))
                gridController.RefreshData();
        }
    }
}
