using System;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    /// <summary>
    /// Акт возврата от покупателя как документ для проверок данных поставщика: товар приходит на склад
    /// акта, так что склад акта - и склад документа, и склад-получатель. Склада-отправителя и типа
    /// склада у акта нет.
    /// </summary>
    public class ActReturnBuyerSupplierDataCheckEnvironment : ISupplierDataCheckEnvironment
    {
        private readonly ACT_RETURN_FROM_BUYER _act;

        public ActReturnBuyerSupplierDataCheckEnvironment(ACT_RETURN_FROM_BUYER act)
        {
            _act = act;
        }

        public SupplierDataCheckSource Source
        {
            get { return SupplierDataCheckSource.ActReturnFromBuyer; }
        }

        public DateTime DocumentDate
        {
            get { return _act.DOC_DATE; }
        }

        public string StoreType
        {
            get { throw new NotSupportedException("ActReturnBuyerSupplierDataCheckEnvironment doesn't support StoreType property"); }
        }

        public long IdStore
        {
            get { return _act.ID_STORE; }
        }

        public long IdStoreIn
        {
            get { return _act.ID_STORE; }
        }

        public long IdStoreOut
        {
            get { throw new NotSupportedException("ActReturnBuyerSupplierDataCheckEnvironment doesn't support IdStoreOut property"); }
        }
    }
}
