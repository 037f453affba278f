/*
 * Defines three member shapes for a contract: a plain serialisable member, a table-editor row and
 * a member group. The table-editor row is either a single contractor or a contractor group,
 * decided by IdContractorGroupGlobal through IsGroup. MemberType turns that choice into a display
 * label. The row's error indexer, Error and Validator all go through one ItemValidator built in
 * its constructor.
 */
using System.ComponentModel;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.TableEditorItems
{
    /// <summary>
    /// Участники
    /// </summary>
    public class MarketContractMember
    {
        [XmlProperty("Nn")]
        public int Nn { get; set; }

        public System.Guid? IdContractorGroupGlobal { get; set; }

        [XmlProperty("ID_CONTRACTOR_GLOBAL")]
        public System.Guid IdContractorGlobal { get; set; }

        [XmlProperty("NAME")]
        public string Name { get; set; }

        [XmlProperty("ADDRESS")]
        public string Address { get; set; }
    }

    /// <summary>
    /// Участник
    /// </summary>
    public class MarketContractMemberTableItemUniversal : ITableEditorItem, IValidatableItem, IDataErrorInfo
    {
        /// <summary>
        /// Created once per instance in the parameterless constructor and never replaced, so the
        /// indexer, Error and Validator all see the same validator.
        /// </summary>
        private readonly ItemValidator _itemValidator;

        /// <summary>
        /// Идентификатор группы участников
        /// </summary>
        [XmlProperty("ID_CONTRACTOR_GROUP_GLOBAL")]
        public System.Guid? IdContractorGroupGlobal { get; set; }

        /// <summary>
        /// Идентификатор участника контракта
        /// </summary>
        [XmlProperty("ID_CONTRACTOR_GLOBAL")]
        public System.Guid IdContractorGlobal { get; set; }

        /// <summary>
        /// Номер записи
        /// </summary>
        [XmlProperty("Nn")]
        public int Nn { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [XmlProperty("NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Адрес
        /// </summary>
        [XmlProperty("ADDRESS")]
        public string Address { get; set; }

        public MarketContractMemberTableItemUniversal()
        {
            _itemValidator = new ItemValidator(this);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the validator exists before the
        /// ID_CONTRACTOR_GLOBAL, ID_CONTRACTOR_GROUP_GLOBAL, NAME and ADDRESS columns are copied
        /// in.
        /// </summary>
        public MarketContractMemberTableItemUniversal(System.Data.DataRow r) : this()
        {
            IdContractorGlobal = r.GetGuid("ID_CONTRACTOR_GLOBAL");
            IdContractorGroupGlobal = r.GetGuid("ID_CONTRACTOR_GROUP_GLOBAL");
            Name = r.GetString("NAME");
            Address = r.GetString("ADDRESS");
        }

        /// <summary>
        /// Display labels returned by MemberType: the first for a single contractor, the second for
        /// a group.
        /// </summary>
        private readonly string memberIsContractor      = "Аптека";
        private readonly string memberIsContractorGroup = "Аптечная сеть";

        #region IDataErrorInfo Члены

        /// <summary>
        /// Возвращает сообщение об ошибке в указанном свойстве
        /// </summary>
        public string this[string columnName]
        {
            get { return _itemValidator[columnName]; }
        }

        /// <summary>
        /// Возвращает все ошибки на текущем уровне валидации
        /// </summary>
        public string Error
        {
            get { return _itemValidator.Error; }
        }
        #endregion

        #region IValidatableItem Члены

        /// <summary>
        /// Стратегия валидации для объекта
        /// </summary>
        public ValidationHandler ValidationHandler { get; set; }
        #endregion

        #region IItem Members

        /// <summary>
        /// The table editor shows the member name as the item text.
        /// </summary>
        public string ItemText
        {
            get { return Name; }
        }

        #endregion

        #region ITableEditorItem Members

        public ItemValidator Validator { get { return _itemValidator; } }

        #endregion		

        /// <summary>
        /// Worked out from IsGroup on every read, so changing IdContractorGroupGlobal changes the
        /// label at once. For example, a null or Guid.Empty group id gives memberIsContractor.
        /// </summary>
        public string MemberType
        {
            get
            {
                if (!IsGroup)
                    return memberIsContractor;

                return memberIsContractorGroup;
            }
        }

        /// <summary>
        /// Null and Guid.Empty both count as no group; any other Guid makes the row a group.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return IdContractorGroupGlobal != null && IdContractorGroupGlobal != System.Guid.Empty;
            }
        }
    }

    /// <summary>
    /// Группа участников
    /// </summary>
    public class MarketContractMembersGroup
    {
        /// <summary>
        /// Идентификатор группы
        /// </summary>
        [XmlProperty("ID_CONTRACTOR_GROUP_GLOBAL")]
        public System.Guid IdContractorGroupGlobal { get; set; }

        /// <summary>
        /// Номер элемента для сортировки
        /// </summary>
        [XmlProperty("Nn")]
        public int Nn { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [XmlProperty("NAME")]
        public string Name { get; set; }
    }
}
