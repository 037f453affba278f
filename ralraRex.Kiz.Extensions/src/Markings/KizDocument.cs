using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Kiz.Extensions.Structures;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Документ обмена с ГИС "Маркировка": реквизиты учетного документа, операция и состав КИЗ.
    /// </summary>
    [Serializable]
    // By property, as 140 writes it: Web API's JSON reader would take a [Serializable] class by its fields.
    [Newtonsoft.Json.JsonObject]
    public class KizDocument : INormalizable, IACCEPT_DOCUMENT_HEADER, ICANCEL_DOCUMENT_HEADER
    {
        readonly List<KizItem> _items = new List<KizItem>();
        EKizStateOuter? _errorState;

        public KizDocument()
        {
        }

        /// <summary>
        /// Документ из одного КИЗ (реквизиты документа берутся из КИЗ).
        /// </summary>
        public KizDocument(KizItem item)
        {
            if (item == null)
                return;

            IdDocument = item.ID_DOCUMENT;
            DocumentOutId = item.DOCUMENT_OUT_ID;
            RequestId = item.REQUEST_ID;
            Add(item);
        }

        #region Реквизиты документа

        /// <summary>
        /// Учетный документ, к которому относится обмен.
        /// </summary>
        public Guid IdDocument { get; set; }

        public EKizDocument DocumentType { get; set; }

        /// <summary>
        /// Имя вида документа (<see cref="DocumentType"/>).
        /// </summary>
        public string DocumentTypeName
        {
            get { return DocumentType.ToString(); }
            set
            {
                EKizDocument type;
                if (Enum.TryParse(value, true, out type))
                    DocumentType = type;
            }
        }

        public string DocNum { get; set; }

        public DateTime DocDate { get; set; }

        /// <summary>
        /// Дата документа в том виде, в каком она передана в ГИС (дд.ММ.гггг).
        /// </summary>
        public string DocDateOut { get; set; }

        public string ActNum { get; set; }

        public DateTime ActDate { get; set; }

        public string ContractNum { get; set; }

        public int ContractType { get; set; }

        public int Source { get; set; }

        public int TurnoverType { get; set; }

        public int ReceiveType { get; set; }

        #endregion

        #region Участники

        /// <summary>
        /// Идентификатор места деятельности участника, отправляющего документ.
        /// </summary>
        public string SubjectId { get; set; }

        public string ShipperId { get; set; }

        public string ShipperInn { get; set; }

        public string ShipperKpp { get; set; }

        public string ReceiverId { get; set; }

        public string ReceiverInn { get; set; }

        public string ReceiverKpp { get; set; }

        /// <summary>
        /// Получатель - физическое лицо.
        /// </summary>
        public bool IsFl { get; set; }

        /// <summary>
        /// Адрес места уничтожения (код ФИАС).
        /// </summary>
        public string FiasAo { get; set; }

        /// <summary>
        /// Адрес машины, отправившей документ.
        /// </summary>
        public string IpSender { get; set; }

        #endregion

        #region Операция

        public EKizOperation KizOperation { get; set; }

        /// <summary>
        /// Номер схемы документа, полученного из ГИС.
        /// </summary>
        public int KizOperationCode { get; set; }

        /// <summary>
        /// Идентификатор запроса (отправки документа).
        /// </summary>
        public Guid RequestId { get; set; }

        /// <summary>
        /// Идентификатор документа в ГИС "Маркировка".
        /// </summary>
        public Guid DocumentOutId { get; set; }

        /// <summary>
        /// Идентификатор операции в ГИС "Маркировка".
        /// </summary>
        public string OperationId { get; set; }

        public DateTime OperationDate { get; set; }

        public operation_result_type_enum? ProcessingResult { get; set; }

        public string CancelReason { get; set; }

        public int RecallActionId { get; set; }

        public int WithdrawalType { get; set; }

        public int WithdrawalReason { get; set; }

        public int EnterReason { get; set; }

        public int DestructionMethod { get; set; }

        public int DestructionType { get; set; }

        public bool IsUnpackRecursive { get; set; }

        public string RecipeNumber { get; set; }

        public string RecipeSeria { get; set; }

        public string RecipeDate { get; set; }

        /// <summary>
        /// Коды, оборот которых приостановлен.
        /// </summary>
        public string[] Halts { get; set; }

        /// <summary>
        /// Сохранять копию отправляемого документа в папку исходящих.
        /// </summary>
        public bool IsLocalSave { get; set; }

        /// <summary>
        /// Код ошибки обмена по документу.
        /// </summary>
        public int ErrorOuter { get; set; }

        /// <summary>
        /// Текст ошибки обмена по документу.
        /// </summary>
        public string ErrorOuterNote { get; set; }

        #endregion

        #region Состав

        /// <summary>
        /// КИЗ документа.
        /// </summary>
        public KizItem[] Items
        {
            get
            {
                lock (_items)
                {
                    return _items.ToArray();
                }
            }
            set
            {
                lock (_items)
                {
                    _items.Clear();
                    if (value != null)
                        _items.AddRange(value.Where(x => x != null));
                }
            }
        }

        public void Add(KizItem item)
        {
            if (item == null)
                return;

            lock (_items)
            {
                _items.Add(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_items)
            {
                _items.RemoveAt(index);
            }
        }

        public void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }

        /// <summary>
        /// КИЗ по коду: SGTIN или SSCC; null - не найден.
        /// </summary>
        public KizItem Get(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;

            return Items.FirstOrDefault(x => x.GTIN_SGTIN == code || x.SSCC == code);
        }

        /// <summary>
        /// КИЗ документа, соответствующий переданному: по идентификатору, иначе по коду.
        /// </summary>
        public KizItem Get(KizItem item)
        {
            if (item == null)
                return null;

            if (item.ID_KIZ_ITEM_GLOBAL != Guid.Empty)
            {
                var byId = Items.FirstOrDefault(x => x.ID_KIZ_ITEM_GLOBAL == item.ID_KIZ_ITEM_GLOBAL);
                if (byId != null)
                    return byId;
            }

            return Get(item.GTIN_SGTIN_SSCC);
        }

        #endregion

        #region Ошибки

        /// <summary>
        /// Записать ошибку обмена в документ и во все его КИЗ; КИЗ возвращаются в состояние <paramref name="state"/>.
        /// </summary>
        public void WriteError(int code, string note, EKizStateOuter state)
        {
            ErrorOuter = code;
            ErrorOuterNote = note;
            _errorState = state;
            foreach (var item in Items)
                item.WriteError(code, note, state);
        }

        public void WriteError(EKizError code, string note, EKizStateOuter state)
        {
            WriteError((int)code, note, state);
        }

        /// <summary>
        /// Снять ошибку документа и ошибки КИЗ, находящихся в состоянии <paramref name="state"/>.
        /// </summary>
        public void EraseError(EKizStateOuter state)
        {
            EraseDocumentError();
            foreach (var item in Items.Where(x => x.StateOuter == state))
                item.EraseError();
        }

        /// <summary>
        /// Снять ошибки КИЗ, находящихся в состоянии <paramref name="state"/>, и ошибку документа,
        /// записанную в этом состоянии. КИЗ в других состояниях сохраняют свои ошибки.
        /// </summary>
        public void EraseErrors(EKizStateOuter state)
        {
            if (_errorState == null || _errorState == state)
                EraseDocumentError();

            foreach (var item in Items.Where(x => x.StateOuter == state))
                item.EraseError();
        }

        void EraseDocumentError()
        {
            ErrorOuter = 0;
            ErrorOuterNote = null;
            _errorState = null;
        }

        #endregion

        /// <summary>
        /// Привести документ к согласованному виду перед сохранением: КИЗ получают идентификаторы
        /// документа, запроса и отправленного документа, если свои не заданы; пустые коды убираются
        /// из обработки, коды очищаются от пробелов.
        /// </summary>
        public void Normalize()
        {
            lock (_items)
            {
                _items.RemoveAll(x => string.IsNullOrWhiteSpace(x.GTIN_SGTIN_SSCC) && x.ID_KIZ_ITEM_GLOBAL == Guid.Empty);
                foreach (var item in _items)
                {
                    if (item.ID_DOCUMENT == Guid.Empty)
                        item.ID_DOCUMENT = IdDocument;
                    if (item.REQUEST_ID == Guid.Empty)
                        item.REQUEST_ID = RequestId;
                    if (item.DOCUMENT_OUT_ID == Guid.Empty)
                        item.DOCUMENT_OUT_ID = DocumentOutId;
                    if (item.GTIN_SGTIN != null)
                        item.GTIN_SGTIN = item.GTIN_SGTIN.Trim();
                    if (item.SSCC != null)
                        item.SSCC = item.SSCC.Trim();
                }
            }

            if (IdDocument == Guid.Empty)
            {
                var first = Items.FirstOrDefault(x => x.ID_DOCUMENT != Guid.Empty);
                if (first != null)
                    IdDocument = first.ID_DOCUMENT;
            }
        }

        #region Сохраняемые сведения

        Guid IACCEPT_DOCUMENT_HEADER.ID_DOCUMENT => IdDocument;
        int IACCEPT_DOCUMENT_HEADER.DOCUMENT_TYPE => (int)DocumentType;
        int IACCEPT_DOCUMENT_HEADER.KIZ_OPERATION => (int)KizOperation;
        Guid IACCEPT_DOCUMENT_HEADER.REQUEST_ID => RequestId;
        Guid IACCEPT_DOCUMENT_HEADER.DOCUMENT_OUT_ID => DocumentOutId;
        string IACCEPT_DOCUMENT_HEADER.OPERATION_ID => OperationId;
        DateTime IACCEPT_DOCUMENT_HEADER.OPERATION_DATE => OperationDate;
        int IACCEPT_DOCUMENT_HEADER.ERROR_OUTER => ErrorOuter;
        string IACCEPT_DOCUMENT_HEADER.ERROR_OUTER_NOTE => ErrorOuterNote;

        Guid ICANCEL_DOCUMENT_HEADER.ID_DOCUMENT => IdDocument;
        int ICANCEL_DOCUMENT_HEADER.DOCUMENT_TYPE => (int)DocumentType;
        Guid ICANCEL_DOCUMENT_HEADER.DOCUMENT_OUT_ID => DocumentOutId;
        string ICANCEL_DOCUMENT_HEADER.SUBJECT_ID => SubjectId;
        string ICANCEL_DOCUMENT_HEADER.SHIPPER_ID => ShipperId;
        string ICANCEL_DOCUMENT_HEADER.RECEIVER_ID => ReceiverId;
        string ICANCEL_DOCUMENT_HEADER.CANCEL_REASON => CancelReason;
        DateTime ICANCEL_DOCUMENT_HEADER.OPERATION_DATE => OperationDate;

        #endregion

        public override string ToString()
        {
            return string.Format("{0} {1} ({2})", DocumentType, DocNum, RequestId);
        }
    }
}
