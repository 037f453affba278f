using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using System.Xml;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    ///     Настройки контроля документов от импортных поставщиков
    /// </summary>
    public class SUPPLIER_DATA_CHECK : ITableEditorItem
    {
        /// <summary>
        /// Each overridable value is kept twice, as raw storage and as a typed form, and the
        /// setters of either form update both.
        /// </summary>
        private string _mnemocode;
        private string _overridedActionSource;
        private SupplierDataCheckAction? _overridedActionSource1;
        private string _overridedActionTarget;
        private SupplierDataCheckAction? _overridedActionTarget1;
        private int? _overridedDocument;
        private SupplierDataCheckSource? _overridedDocument1;
        private ISupplierDataCheckParameter _param;

        /// <summary>
        /// id контрола сущности.
        /// </summary>
        public Guid ID_SUPPLIER_DATA_CHECKS_GLOBAL { get; set; }

        /// <summary>
        ///     Мнемокод контроля
        /// </summary>
        /// <remarks>При установке свойства устанвливается значение свойства <see cref="SupplierDataCheck" />. </remarks>
        public string MNEMOCODE
        {
            get { return _mnemocode; }
            set
            {
                _mnemocode = value;
                // A blank or null mnemocode leaves SupplierDataCheck at its previous value.
                if (!string.IsNullOrWhiteSpace(value))
                    SupplierDataCheck = SupplierDataCheckDescription.Parse(value).Type;
            }
        }

        /// <summary>
        /// Наименование
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        ///     Действие контроля в текстовом формате
        /// </summary>
        public string ACTION { get; set; }

        /// <summary>
        ///     Действие контроля
        /// </summary>
        /// <remarks>Устанавливает значение свойства <see cref="ACTION" />. </remarks>
        [IgnoreCopy]
        public SupplierDataCheckActionDescription _Action
        {
            get { return SupplierDataCheckActionDescription.Parse(ACTION); }
            set
            {
                // A null assignment stores the code for SupplierDataCheckAction.None rather than
                // null.
                string code = value == null ? new SupplierDataCheckActionDescription(SupplierDataCheckAction.None).Code : value.Code;
                ACTION = code;
            }
        }

        /// <summary>
        ///     Тип контроля
        /// </summary>
        /// <remarks>Вычисляется на основе свойства <see cref="MNEMOCODE" />. </remarks>
        [IgnoreCopy]
        public TypeSupplierDataCheck SupplierDataCheck { get; private set; }

        /// <summary>
        ///     Параметры контроля в формате xml
        /// </summary>
        public string PARAMETERS { get; set; }
        /// <summary>
        /// Набор параметров контроля
        /// </summary>
        public ISupplierDataCheckParameter Parameters {
            get
            {
                // The parameter set is built once from MNEMOCODE and PARAMETERS. Changing either
                // afterwards does not rebuild it.
                if(_param == null)
                {
                    _param = CreateParameter(MNEMOCODE, PARAMETERS);
                    _param.CheckLogic.InitParameters(_param);
                }
                return _param;
            }
        }

        /// <summary>
        /// Проверка является ли данный контроль проверкой отдельной позиции (строки) загружаемого в систему документа
        /// </summary>
        public bool IS_ITEM_CHECK { get { return (SupplierDataCheck != TypeSupplierDataCheck.InvoiceAlreadyLoaded); } }

        /// <summary>
        ///     Тип переопределяемого контроля
        /// </summary>
        public int? OVERRIDED_DOCUMENT
        {
            get { return _overridedDocument; }
            set
            {
                _overridedDocument = value;
                // The int is cast to the enum without a range check, so undefined values pass
                // through.
                _overridedDocument1 = value.HasValue ? (SupplierDataCheckSource?) value.Value : null;
            }
        }

        /// <summary>
        ///     Переопределяемый контрол
        /// </summary>
        [IgnoreCopy]
        public SupplierDataCheckSource? OverridedDocument
        {
            get { return _overridedDocument1; }
            set
            {
                _overridedDocument1 = value;
                _overridedDocument = value.HasValue ? (int?) value.Value : null;
            }
        }

        /// <summary>
        ///     Действие переопределяемого контрола в текстовом формате
        /// </summary>
        public string OVERRIDED_ACTION_SOURCE
        {
            get { return _overridedActionSource; }
            set
            {
                _overridedActionSource = value;
                _overridedActionSource1 = value != null ? SupplierDataCheckActionDescription.ParseAction(value) : (SupplierDataCheckAction?) null;
            }
        }

        /// <summary>
        /// Действие переопределяемого контрола
        /// </summary>
        [IgnoreCopy]
        public SupplierDataCheckAction? OverridedActionSource
        {
            get { return _overridedActionSource1; }
            set
            {
                _overridedActionSource1 = value;
                // The enum is stored by name through ToString. For example, a value named Warn is
                // stored as "Warn". ParseAction must accept that form when the value is read back.
                _overridedActionSource = !value.HasValue ? null : value.ToString();
            }
        }

        /// <summary>
        ///     Действие переопределяемого контрола в текстовом формате
        /// </summary>
        public string OVERRIDED_ACTION_TARGET
        {
            get { return _overridedActionTarget; }
            set
            {
                _overridedActionTarget = value;
                _overridedActionTarget1 = value != null ? SupplierDataCheckActionDescription.ParseAction(value) : (SupplierDataCheckAction?)null;
            }
        }

        /// <summary>
        /// Действие переопределяемого контрола
        /// </summary>
        [IgnoreCopy]
        public SupplierDataCheckAction? OverridedActionTarget
        {
            get { return _overridedActionTarget1; }
            set
            {
                _overridedActionTarget1 = value;
                // This stores the enum name, as the source action does.
                _overridedActionTarget = !value.HasValue ? null : value.ToString();
            }
        }

        /// <summary>
        /// Признак проверять ли документы созданные в результате репликации
        /// </summary>
        public bool? FOR_REPLICATION { get; set; }

        /// <summary>
        /// Создает экземпляр параметра контрола из описания контрол и описания параметра в формате XML
        /// </summary>
        /// <param name="description">Описание контрола типа SupplierDataCheckDescription</param>
        /// <param name="xml">Параметр контрола</param>
        /// <returns>
        /// Значение создонного экземпляра параметра 
        /// </returns>
        public static ISupplierDataCheckParameter CreateParameter(SupplierDataCheckDescription description, string xml)
        {
            var param = description.CreateParameter();
            // A parameter set without parameters, or empty XML, returns the defaults.
            if (!param.HasParameters || string.IsNullOrEmpty(xml)) return param;
            var doc = new XmlDocument();
            try
            {
                // Malformed XML is ignored. The empty document then has no XML root, so the
                // defaults stay in place.
                doc.LoadXml(xml);
            }
            catch { }
            var root = doc.SelectSingleNode("XML");
            if (root != null) param.FromXml(root);
            return param;
        }

        /// <summary>
        /// Создает экземпляр параметра контрола из описания контрол и описания параметра в формате XML
        /// </summary>
        /// <param name="mnemocode">Мнемокод контрола</param>
        /// <param name="xml">Параметр контрола</param>
        /// <returns>
        /// Значение создонного экземпляра параметра 
        /// </returns>
        public static ISupplierDataCheckParameter CreateParameter(string mnemocode, string xml)
        {
            var description = SupplierDataCheckDescription.Parse(mnemocode);
            return CreateParameter(description, xml);
        }
    }
}
