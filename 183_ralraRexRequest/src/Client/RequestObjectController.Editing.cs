/*
 * Editing side of the request controller: each EditForm access builds a new RequestForm, records
 * are locked under the REQUEST resource code, and editability depends on the request's DOC_STATE.
 * Loading, saving and every item-picking method hand their arguments to the _bl business-logic
 * object unchanged. Validation collects header and row errors into one ValidationArgs before a
 * single decision is made on whether saving goes on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client.Validation;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Контроллер заявки: правка заявки в форме RequestForm (загрузка, сохранение, проверка) и
    /// подбор строк заявки (по товарам, по расчёту потребности, из файла расчёта, из остатков).
    /// </summary>
    public partial class RequestObjectController
    {
        /// <summary>
        /// Разрешено ли удалять (обнулять) строки товаров маркетинговых контрактов.
        /// </summary>
        public bool AllowRemoveMarketContractGoods { get; set; }

        public override BaseForm EditForm
        {
            // A new form is built on every access, so callers should keep the instance they get
            // rather than read the property twice.
            get { return new RequestForm(); }
        }

        public override bool CanNavigate
        {
            get { return true; }
        }

        public override bool Lockable
        {
            get { return true; }
        }

        public override string LockResourceCode
        {
            get { return "REQUEST"; }
        }

        /// <summary>
        /// Править можно новую и сохранённую заявку; проведённую и удалённую — нет.
        /// </summary>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            // The cast assumes editObject is a REQUEST; anything else throws here.
            string state = ((REQUEST)editObject).DOC_STATE;
            // A null or empty state counts as a new request, so "" and "SAVE" are editable and any
            // other state is not.
            return string.IsNullOrEmpty(state) || state == "SAVE";
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // The plain overload always loads a non-summary request.
            return Load(dataRowItem, false, editMode);
        }

        /// <summary>
        /// Новая заявка загружается по пустому идентификатору, копия — с признаком копирования.
        /// </summary>
        public REQUEST Load(DataRowItem dataRowItem, bool isSummary, EEditMode editMode)
        {
            // Add mode or a missing row loads by Guid.Empty; Edit and Copy use the row's Guid. For
            // example, Copy with a row passes that row's Guid and true as the copy flag.
            Guid id = editMode == EEditMode.Add || dataRowItem == null ? Guid.Empty : dataRowItem.Guid;
            return _bl.Load(id, isSummary, editMode == EEditMode.Copy);
        }

        public override void Save(IBusinessObject item)
        {
            _bl.Save((REQUEST)item);
        }

        /// <summary>
        /// Ошибки шапки (склад, поставщик) и строк товаров маркетинговых контрактов с нулевым
        /// количеством останавливают сохранение.
        /// </summary>
        public bool ValidateObject(REQUEST request)
        {
            // All errors are gathered first, so the user sees every problem at once.
            ValidationArgs main = new ValidationArgs(request);
            main.AddError(new InvalidStoreValidationError(request));
            main.AddError(new InvalidContractorValidationError(request));
            // One quantity check is added per item, each carrying AllowRemoveMarketContractGoods,
            // so this flag controls whether zeroed market-contract rows count as errors.
            foreach (REQUEST_ITEM item in request.Items)
                main.AddError(new InvalidMarketContractGoodsItemQtyValidationError(item, AllowRemoveMarketContractGoods));
            // The returned value decides whether saving proceeds.
            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(main);
        }

        public List<REQUEST_ITEM> LoadItems(List<Guid> goodsList, long idContractor, long idStore)
        {
            // Only new rows are returned; they are not added to any request here.
            return _bl.LoadItems(goodsList, idContractor, idStore);
        }

        public List<REQUEST_ITEM> LoadItemsFromCalculation(Guid idRequestCalculation, long idContractor, long idStore)
        {
            return _bl.LoadItemsFromCalculation(idRequestCalculation, idContractor, idStore);
        }

        public List<REQUEST_ITEM> LoadItemsFromCalculationFile(Guid idRequest, XmlDocument doc)
        {
            return _bl.LoadItemsFromCalculationFile(idRequest, doc);
        }

        public List<REQUEST_ITEM> LoadItemsFromRest(Guid idLot, DataRow restRow, long idContractor, long idStore)
        {
            return _bl.LoadItemsFromRest(idLot, restRow, idContractor, idStore);
        }

        public List<REQUEST_ITEM> LoadItemsByUnsatisfiedDemand(List<DataRow> rows, long idStore)
        {
            return _bl.LoadItemsByUnsatisfiedDemand(rows, idStore);
        }

        /// <summary>
        /// The request passed in is handed to _bl as is, so the caller's object is what gets
        /// refreshed.
        /// </summary>
        public void RefreshItems(REQUEST request)
        {
            _bl.RefreshItems(request);
        }

        public DataTable getRestsForRequestItem(REQUEST_ITEM item, string addFilter)
        {
            return _bl.getRestsForRequestItem(item, addFilter);
        }
    }
}
