/*
 * Holds the filter values and the loaded list behind the supplier goods code screen, plus the
 * SupplierGoodsCode row type. ApplyFilter reloads the list from SUPPLIER_GOODS_CODE_LIST using the
 * filter properties. Add and Replace validate an item, save it through SUPPLIER_GOODS_CODE_SAVE
 * and put the returned row into the list. Delete and Restore switch selected rows through
 * SUPPLIER_GOODS_CODE_SET_ACTIVE and mirror the change in DateDeleted. All index arguments are
 * positions in the current list, so they no longer apply after ApplyFilter rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.GoodsConcurrence;

namespace ralraRex.Dictionary.Client
{
    public class SuppplierGoodsCodeCollectionModel
    {
        private long _idContractor;
        private string _code;
        private long _idGoods = 0;
        private string _goods;

        private readonly ValidatableList<SupplierGoodsCode> _model = new ValidatableList<SupplierGoodsCode>(OnValidateItem);

        public long IdContractor
        {
            get { return _idContractor; }
            set { _idContractor = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Goods
        {
            get { return _goods; }
            set { _goods = value; }
        }

        /// <summary>
        /// Returns the live list object itself, so a binding to it sees later Clear, AddRange and
        /// replacements.
        /// </summary>
        public object Items
        {
            get { return _model; }
        }

        public long IdGoods
        {
            get { return _idGoods; }
            set { _idGoods = value; }
        }

        private static void OnValidateItem(object sender, ValidationArgs e)
        {

        }

        /// <summary>
        /// Returns the stored instance, so changes to it alter the list entry directly.
        /// </summary>
        public SupplierGoodsCode this[int index]
        {
            get { return _model[index]; }
        }

        /// <summary>
        /// Only selected rows with DateDeleted set are sent; if three rows are selected and one is
        /// deleted, one row goes to the procedure. DateDeleted is reset only after the call
        /// returns, so a throwing call leaves local state unchanged.
        /// </summary>
        public void Restore(int[] indexes)
        {
            var codes = GetCodes(indexes, c => c.DateDeleted != DateTime.MinValue);
            CustomDataService.ExecStoredProc
                (
                    "SUPPLIER_GOODS_CODE_SET_ACTIVE",
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml, ObjectXmlSerializer.ToXml(codes, "CODE").InnerXml),
                    CustomDataService.CreateSqlParameter("@ACTIVE", SqlDbType.Bit, true)
                )
                .AsNonQuery();

            foreach (var code in codes)
            {
                code.DateDeleted = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Only active rows, those with DateDeleted equal to MinValue, are sent. The local deletion
        /// time comes from the client clock after the call succeeds.
        /// </summary>
        public void Delete(int[] indexes)
        {
            var codes = GetCodes(indexes, c => c.DateDeleted == DateTime.MinValue);
            CustomDataService.ExecStoredProc
                (
                    "SUPPLIER_GOODS_CODE_SET_ACTIVE",
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml, ObjectXmlSerializer.ToXml(codes, "CODE").InnerXml),
                    CustomDataService.CreateSqlParameter("@ACTIVE", SqlDbType.Bit, false)
                )
                .AsNonQuery();
            foreach (var code in codes)
            {
                code.DateDeleted = DateTime.Now;
            }
        }

        /// <summary>
        /// The list is cleared before querying, so a failing query leaves it empty. The connection
        /// is opened, the goods keywords are prepared and the list procedure runs, all within the
        /// using block that closes the connection.
        /// </summary>
        public void ApplyFilter()
        {
            _model.Clear();

            string[] keywords = Concurence.SplitIntoKeywords(Goods);
            using (var reader = new CustomDataService())
            {
                reader.OpenConnection();
                Concurence.PrepareGoods(keywords);
                var codes = CustomDataService.ExecStoredProc
                    (
                        "SUPPLIER_GOODS_CODE_LIST",
                        CustomDataService.CreateNullableSqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt, IdContractor),
                        CustomDataService.CreateNullableSqlParameter("@CODE", SqlDbType.VarChar, Code),
                        CustomDataService.CreateNullableSqlParameter("@ID_GOODS", SqlDbType.BigInt, IdGoods),
                        CustomDataService.CreateNullableSqlParameter("@GOODS", SqlDbType.VarChar, Goods)
                    )
                    .AsCustomDataServiceReader<GenericCollectionDataLoader<SupplierGoodsCode>>()
                    .Collection;

                _model.AddRange(codes);
            }

        }

        /// <summary>
        /// The save runs first, so a validation or database failure leaves the list entry
        /// untouched. The slot then receives the row returned by the server, not the object passed
        /// in.
        /// </summary>
        public void Replace(int index, SupplierGoodsCode code)
        {
            code = Save(code);
            _model[index] = code;
        }

        /// <summary>
        /// The error object's Message is null when all required fields are filled. The callback
        /// given to ContinueWithWarningsAndBreakOnErrors turns any warning it reports into an
        /// exception, which stops the save before the procedure runs.
        /// </summary>
        private SupplierGoodsCode Save(SupplierGoodsCode code)
        {
            var error = new ValidationArgs(code);
            error.AddError(new InvalidSupplierGoodsCodeValidationError(code));

            ValidationUtils.ContinueWithWarningsAndBreakOnErrors((waring) => {
                throw new Exception(waring);
            }, error);

            // Only IdContractor, IdGoods and Code carry XmlProperty, so the key goes in its own
            // parameter. The single returned row supplies server-side values such as IdGoodsCode.
            return CustomDataService.ExecStoredProc
                (
                    "SUPPLIER_GOODS_CODE_SAVE",
                    CustomDataService.CreateNullableSqlParameter("@ID_GOODS_CODE", SqlDbType.BigInt, code.IdGoodsCode),
                    CustomDataService.CreateSqlParameter("@XMLDATA", SqlDbType.Xml, ObjectXmlSerializer.ToXml(code).InnerXml)
                )
                .AsCustomDataServiceReader<GenericCollectionDataLoader<SupplierGoodsCode>>()
                .Single;
        }

        /// <summary>
        /// Returns false when the saved row's IdGoodsCode is already in the list and overwrites
        /// that entry. For example, a save returning id 42 that sits at index 3 yields index 3 and
        /// false. Otherwise the row is appended, and index is the old count.
        /// </summary>
        public bool Add(SupplierGoodsCode code, out int index)
        {
            code = Save(code);

            index = _model.FindIndex(c => c.IdGoodsCode == code.IdGoodsCode);
            if (index >= 0)
            {
                _model[index] = code;
                return false;
            }
            index = _model.Count;
            _model.Add(code);

            return true;
        }

        /// <summary>
        /// The new item is prefilled from the current filter values, so it starts out matching the
        /// filter.
        /// </summary>
        public SupplierGoodsCode CreateNew()
        {
            return new SupplierGoodsCode() { IdContractor = IdContractor,  Code = Code, IdGoods = IdGoods, Goods = Goods };
        }

        public SupplierGoodsCode Get(int index)
        {
            var code = (SupplierGoodsCode)ObjectCopier.Clone(_model[index]);

            return code;
        }

        /// <summary>
        /// A null predicate takes every selected row. Result order follows selectedIndexes, and a
        /// repeated index adds the same row twice. An out-of-range index throws from the list.
        /// </summary>
        public SupplierGoodsCode[] GetCodes(int[] selectedIndexes, Predicate<SupplierGoodsCode> predicate)
        {
            var codes = new List<SupplierGoodsCode>();
            for (var ix = 0; ix < selectedIndexes.Length; ix++)
            {
                if (predicate == null || predicate(_model[selectedIndexes[ix]]))
                {
                    codes.Add(_model[selectedIndexes[ix]]);
                }
            }
            return codes.ToArray();
        }

        /// <summary>
        /// For example, IdContractor 5 with IdGoods 0 sets the message; all three fields filled
        /// leaves it null.
        /// </summary>
        private class InvalidSupplierGoodsCodeValidationError : ValidationError
        {
            private readonly string _message;

            public InvalidSupplierGoodsCodeValidationError(SupplierGoodsCode code)
            {
                if (code.IdContractor == 0 || code.IdGoods == 0 || string.IsNullOrEmpty(code.Code))
                {
                    _message = "Не все обязательные поля заполнены";
                }
            }

            public override string Message
            {
                get { return _message; }
            }
        }
    }

    /// <summary>
    /// A DateDeleted of DateTime.MinValue marks an active row; any other value marks a deleted one.
    /// The IDataErrorInfo members delegate to the ItemValidator built in the constructor.
    /// </summary>
    public class SupplierGoodsCode : ITableEditorItem, IValidatableItem, System.ComponentModel.IDataErrorInfo
    {
        private long _idGoodsCode;
        private long _idContractor;
        private string _contractor;
        private long _idGoods;
        private string _goods;
        private string _producer;
        private string _country;
        private string _code;
        private DateTime _dateDeleted;

        private ValidationHandler _validationHandler;
        private readonly ItemValidator _validator;

        [DataProperty]
        public long IdGoodsCode
        {
            get { return _idGoodsCode; }
            set { _idGoodsCode = value; }
        }

        [DataProperty]
        [XmlProperty]
        public long IdContractor
        {
            get { return _idContractor; }
            set { _idContractor = value; }
        }

        [DataProperty]
        public string Contractor
        {
            get { return _contractor; }
            set { _contractor = value; }
        }

        [DataProperty]
        [XmlProperty]
        public long IdGoods
        {
            get { return _idGoods; }
            set { _idGoods = value; }
        }

        [DataProperty]
        public string Goods
        {
            get { return _goods; }
            set { _goods = value; }
        }

        [DataProperty]
        public string Producer
        {
            get { return _producer; }
            set { _producer = value; }
        }

        [DataProperty]
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        [DataProperty]
        [XmlProperty]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public SupplierGoodsCode()
        {
            _validator = new ItemValidator(this);
        }

        #region ITableEditorItem Members

        public ValidationHandler ValidationHandler
        {
            get { return _validationHandler; }
            set { _validationHandler = value; }
        }

        #endregion
        #region IEditableItem Members

        /// <summary>
        /// Shows the goods name as the item's text.
        /// </summary>
        public string ItemText
        {
            get { return Goods; }
        }

        #endregion

        public ItemValidator Validator
        {
            get { return _validator; }
        }

        #region IDataErrorInfo Members

        public string this[string columnName]
        {
            get { return _validator[columnName]; }
        }

        public string Error
        {
            get
            {
                return _validator.Error;
            }
        }

        #endregion

        [DataProperty]
        public DateTime DateDeleted
        {
            get { return _dateDeleted; }
            set { _dateDeleted = value; }
        }
    }
}
