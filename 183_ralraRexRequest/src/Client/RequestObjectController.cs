using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client.Validation;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Контроллер заявки: загрузка заявки и проверки документа, созданного по заявке
    /// (перемещение, накладная, расходная накладная), против её строк.
    /// </summary>
    public partial class RequestObjectController : BaseObjectController
    {
        private readonly IGridController _gridController;

        public RequestObjectController(IGridController gridController)
            : base(gridController)
        {
            _gridController = gridController;
        }

        /// <summary>
        /// Заявка со строками по глобальному идентификатору; null, если процедура ничего не вернула.
        /// </summary>
        public REQUEST Get(Guid id)
        {
            DataSet ds = new DataService_BL().Execute(String.Format("USP_REQUEST_LOAD {0}, {1}, {2}",
                BlUtils.GuidToString(id), BlUtils.Bool2String(false), BlUtils.Bool2String(false)));
            if (ds.Tables.Count == 0)
                return null;
            List<REQUEST> list = new SqlLoader<REQUEST>().GetList(ds.Tables[0]);
            if (list.Count == 0)
                return null;
            REQUEST res = list[0];
            if (ds.Tables.Count > 1)
                res.Items.AddRange(new SqlLoader<REQUEST_ITEM>().GetList(ds.Tables[1]));
            return res;
        }

        /// <summary>
        /// Строки заявки по товару строки документа (по классификатору при группировке, иначе по товару).
        /// </summary>
        public static REQUEST_ITEM[] FindRequestItem(REQUEST request, IRequestDocItem item)
        {
            return request.FindByGoods(item.IdGoods, item.IdGoodsClassifier);
        }

        /// <summary>
        /// Проверка проверяемой строки документа (args.Item): товар должен быть в заявке, количество
        /// не больше нераспределённого. Без заявки ничего не проверяется.
        /// </summary>
        public static void IsValidRequestDocItem(IRequestDoc doc, REQUEST request, ValidationArgs args)
        {
            IRequestDocItem item = args.Item as IRequestDocItem;
            if (request == null || item == null)
                return;

            IValidationError goodsError = InvalidRequestDocItemGoods.GetError(doc, item, request);
            if (goodsError != null)
                args.AddError(goodsError);
            args.AddError(new InvalidDocItemQuantityValidationWarning(item, doc, request));
        }

        /// <summary>
        /// Проверка шапки документа: склад-получатель и контрагент-получатель должны совпадать с заявкой.
        /// </summary>
        public static void CheckRequestDoc(IRequestDoc doc, REQUEST request, ValidationArgs args)
        {
            if (request == null)
                return;

            args.AddError(new InvalidStoreToValidationError(doc, request));
            args.AddError(new InvalidContractorToValidationError(doc, request));
        }
    }
}
