/*
 * Holds one market contract as an editable business object: scalar fields plus goods, members,
 * member groups, suppliers and several kinds of plan figures. Each collection lives in a typed
 * list or nested dictionary and is also exposed as an XML string property, whose getter serializes
 * the list and whose setter clears it and rebuilds it. Member groups are expanded into individual
 * contractors through a per-instance memory cache filled by LoadContractorsFromContractorsGroup,
 * and GetFullListOfMembers merges that cache with the direct members. Plan XML output, goods-plan
 * queries and the contractor clean-up methods all depend on that merged list or on MembersForGrid,
 * so those must be filled first. The Correct* methods strip data that does not fit the current
 * contract type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Client.MarketContract.SubEntities;
using ralraRex.Dictionary.Client.MarketContract.TableEditorItems;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using SharpMemoryCache;

namespace ralraRex.Dictionary.Client.MarketContract
{
    /// <summary>
    /// Only properties carrying DataMember take part in data-contract serialization, because
    /// DataContractSerializer is opt-in; IdMarketContract, IsFd, IsActive, Number, DateDeleted,
    /// IsNet and IsCenter carry only DataProperty and are skipped by it. The empty Namespace keeps
    /// the contract's elements unqualified.
    /// </summary>
    [DataContract(Name = "MarketContract", Namespace = "")]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class MarketContract : IBusinessObject
    {
        /// <summary>
        /// Each validatable list gets a callback that forwards its validation to the matching
        /// public handler on this contract. Members and member groups are plain lists and raise no
        /// validation.
        /// </summary>
        public MarketContract()
        {
            _goods = new ValidatableList<MarketContractGoods>(OnValidateGoods);
            _members = new List<MarketContractMember>();
            _membersGroups = new List<MarketContractMembersGroup>();
            _suppliers = new ValidatableList<MarketContractSupplier>(OnValidateSupplier);
            _membersForGrid = new ValidatableList<MarketContractMemberTableItemUniversal>(OnValidateMember);
            _planByContractor = new ValidatableList<SumAndBonusPlanParameter>(OnValidatePlanByContractor);
            _planSaleSumByContractor = new ValidatableList<SaleSumPlanParameter>(OnValidateSaleSumPlanParameter);
        }

        #region Методы

        /// <summary>
        /// Rebuilds the grid rows from scratch: direct members first, then member groups, each
        /// group row carrying IdContractorGroupGlobal in place of a contractor id and no address.
        /// The list is cleared first, so repeated calls do not duplicate rows. It must be called
        /// again after MembersValue or MembersGroupsValue change, because the clean-up methods
        /// below read only this grid list.
        /// </summary>
        public void FillMembersForGrid()
        {
            _membersForGrid.Clear();

            // Projections are lazy; they are enumerated only when AddRange consumes them, so they
            // read the members as they are at that moment.
            var addedMembers = _members.Select(s => new MarketContractMemberTableItemUniversal
            {
                IdContractorGlobal = s.IdContractorGlobal,
                Name = s.Name,
                Nn = s.Nn,
                Address = s.Address
            });

            var barterMembersGroup =
                _membersGroups.Select(s => new MarketContractMemberTableItemUniversal
                {
                    IdContractorGroupGlobal = s.IdContractorGroupGlobal,
                    Name = s.Name,
                    Nn = s.Nn,
                });

            _membersForGrid.AddRange(addedMembers);

            _membersForGrid.AddRange(barterMembersGroup);
        }

        #endregion

        #region Грид участников

        /// <summary>
        /// Derived view of _members and _membersGroups, filled only by FillMembersForGrid; it is
        /// never parsed from or written to XML.
        /// </summary>
        private readonly ValidatableList<MarketContractMemberTableItemUniversal> _membersForGrid;

        [IgnoreCopy]
        [EqualityIgnore]
        public ValidatableList<MarketContractMemberTableItemUniversal> MembersForGrid
        {
            get { return _membersForGrid; }
        }

        #endregion

        #region События вализации

        /// <summary>
        /// All five forwarders follow one pattern: the handler is copied into a local before the
        /// null check, so it cannot change between the check and the call, and the contract itself
        /// is passed as sender instead of the list that raised the validation.
        /// </summary>
        private void OnValidateSupplier(object sender, ValidationArgs e)
        {
            var contractHandler = ValidateSupplier;
            if (contractHandler != null)
                contractHandler(this, e);
        }

        private void OnValidateGoods(object sender, ValidationArgs e)
        {
            var contractHandler = ValidateGoods;
            if (contractHandler != null)
                contractHandler(this, e);
        }

        private void OnValidateMember(object sender, ValidationArgs e)
        {
            var contractHandler = ValidateMember;
            if (contractHandler != null)
                contractHandler(this, e);
        }

        private void OnValidatePlanByContractor(object sender, ValidationArgs e)
        {
            var contractHandler = ValidatePlanByContractor;
            if (contractHandler != null)
                contractHandler(this, e);
        }

        public void OnValidateSaleSumPlanParameter(object sender, ValidationArgs e)
        {
            var contractHandler = ValidateSaleSumPlanParameter;
            if (contractHandler != null)
                contractHandler(this, e);
        }


        /// <summary>
        /// Plain public delegate fields rather than events, so assigning one replaces any handler
        /// set before; a null field means validation for that list is silently skipped.
        /// </summary>
        public ValidationHandler ValidateGoods;
        public ValidationHandler ValidateMember;
        public ValidationHandler ValidateSupplier;
        public ValidationHandler ValidatePlanByContractor;
        public ValidationHandler ValidateSaleSumPlanParameter;

        #endregion

        #region Свойства

        [DataProperty("ID_MARKET_CONTRACT")]
        public Guid IdMarketContract { get; set; }

        [DataProperty("IS_FD")]
        public bool IsFd { get; set; }

        [DataProperty("IS_ACTIVE")]
        public bool IsActive { get; set; }

        /// <summary>
        /// String form of ContractTypeValue for storage. Mixed is stored as null, and the setter
        /// maps any unparsable text, null included, back to Mixed, so a round trip keeps the value:
        /// Mixed gives null, and null gives Mixed.
        /// </summary>
        [DataMember(Name = "CONTRACT_TYPE")]
        [XmlProperty("CONTRACT_TYPE")]
        [DataProperty("CONTRACT_TYPE")]
        public string ContractType
        {
            get
            {
                switch (ContractTypeValue)
                {
                    case Enums.ContractType.Store: return "STORE";
                    case Enums.ContractType.Purchase: return "PURCHASE";
                    case Enums.ContractType.Sale: return "SALE";
                    case Enums.ContractType.Mixed: return null;
                    // Reached only for a ContractTypeValue outside the four cases listed, for
                    // instance an undefined number cast to the enum.
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                ContractType typeContract;
                // Parsing ignores case, so "purchase" and "PURCHASE" both give Purchase.
                if (!Enum.TryParse(value, true, out typeContract))
                {
                    typeContract = Enums.ContractType.Mixed;
                }
                ContractTypeValue = typeContract;
            }
        }

        [IgnoreCopy]
        public ContractType ContractTypeValue { get; set; }

        [DataMember(Name = "CONTRACT_BY")]
        [DataProperty("CONTRACT_BY")]
        [XmlProperty("CONTRACT_BY")]
        public short ContractBy { get; set; }

        /// <summary>
        /// Plain cast with no range check: any short stored in ContractBy comes back as an enum
        /// value, even one the enum does not define. Going the other way, Convert.ToInt16 throws
        /// OverflowException if the enum's number does not fit a short.
        /// </summary>
        [IgnoreCopy]
        public ContractBy ContractByValue
        {
            get { return (ContractBy)ContractBy; }
            set { ContractBy = Convert.ToInt16(value); }
        }

        [DataMember(Name = "BACK_MARGIN")]
        [DataProperty("BACK_MARGIN")]
        [XmlProperty("BACK_MARGIN")]
        public short BackMargin { get; set; }

        /// <summary>
        /// Same short-backed pattern as ContractByValue, here over BackMargin.
        /// </summary>
        [IgnoreCopy]
        public BackMarginCalcType BackMarginCalcValue
        {
            get { return (BackMarginCalcType)BackMargin; }
            set { BackMargin = Convert.ToInt16(value); }
        }

        [DataMember(Name = "NAME")]
        [DataProperty("NAME")]
        [XmlProperty("NAME")]
        public string Name { get; set; }

        [DataProperty("NUMBER")]
        public string Number { get; set; }

        private DateTime _date;

        [DataMember(Name = "DATE")]
        [DataProperty("DATE")]
        [XmlProperty("DATE")]
        public DateTime Date
        {
            // The getter drops the time of day while the setter keeps it, so a value assigned with
            // a time reads back as midnight of the same day. DateFrom and DateTo follow the same
            // rule.
            get { return _date.Date; }
            set { _date = value; }
        }

        private DateTime _dateFrom;

        [DataMember(Name = "DATE_FROM")]
        [DataProperty("DATE_FROM")]
        [XmlProperty("DATE_FROM")]
        public DateTime DateFrom
        {
            get { return _dateFrom.Date; }
            set { _dateFrom = value; }
        }

        private DateTime _dateTo;

        [DataMember(Name = "DATE_TO")]
        [DataProperty("DATE_TO")]
        [XmlProperty("DATE_TO")]
        public DateTime DateTo
        {
            get { return _dateTo.Date; }
            set { _dateTo = value; }
        }

        [DataMember(Name = "ORGANIZER_TYPE")]
        [DataProperty("ORGANIZER_TYPE")]
        [XmlProperty("ORGANIZER_TYPE")]
        public string OrganizerType
        {
            // Writes the enum name as declared. The setter parses case-insensitively and falls
            // back to Producer for null or unknown text.
            get { return OrganizerTypeValue.ToString(); }
            set
            {
                OrganizerType typeOrganizer;
                if (!Enum.TryParse(value, true, out typeOrganizer))
                {
                    typeOrganizer = Enums.OrganizerType.Producer;
                }
                OrganizerTypeValue = typeOrganizer;
            }
        }

        [IgnoreCopy]
        public OrganizerType OrganizerTypeValue { get; set; }

        [DataMember(Name = "ID_ORGANIZER")]
        [DataProperty("ID_ORGANIZER")]
        [XmlProperty("ID_ORGANIZER")]
        public long IdOrganizer { get; set; }

        [DataProperty("PRIORITY")]
        [DataMember(Name = "PRIORITY")]
        [XmlProperty("PRIORITY")]
        public int Priority { get; set; }

        /// <summary>
        /// Stored as "RUB", "BAL" or "PCT". The setter accepts any casing of a name the enum
        /// declares and falls back to Rub otherwise, so an empty or garbled value becomes Rub.
        /// </summary>
        [DataProperty("PROVISOR_BONUS_UNIT")]
        [DataMember(Name = "PROVISOR_BONUS_UNIT")]
        [XmlProperty("PROVISOR_BONUS_UNIT")]
        public string ProvisorBonusUnit
        {
            get
            {
                switch (ProvisorBonusUnitValue)
                {
                    case Enums.ProvisorBonusUnit.Rub: return "RUB";
                    case Enums.ProvisorBonusUnit.Bal: return "BAL";
                    case Enums.ProvisorBonusUnit.Pct: return "PCT";
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                ProvisorBonusUnit unit;
                if (!Enum.TryParse(value, true, out unit))
                {
                    unit = Enums.ProvisorBonusUnit.Rub;
                }
                ProvisorBonusUnitValue = unit;
            }
        }

        [IgnoreCopy]
        public ProvisorBonusUnit ProvisorBonusUnitValue { get; set; }

        /// <summary>
        /// Same scheme as ProvisorBonusUnit but limited to Rub and Pct, again falling back to Rub
        /// for text it cannot parse.
        /// </summary>
        [DataMember(Name = "SALE_BONUS_UNIT")]
        [DataProperty("SALE_BONUS_UNIT")]
        [XmlProperty("SALE_BONUS_UNIT")]
        public string SaleBonusUnit
        {
            get
            {
                switch (SaleBonusUnitValue)
                {
                    case BonusUnit.Rub: return "RUB";
                    case BonusUnit.Pct: return "PCT";
                    default: throw new ArgumentOutOfRangeException();
                }
            }
            set
            {
                BonusUnit unit;
                if (!Enum.TryParse(value, true, out unit))
                {
                    unit = BonusUnit.Rub;
                }
                SaleBonusUnitValue = unit;
            }
        }

        [IgnoreCopy]
        public BonusUnit SaleBonusUnitValue { get; set; }

        [DataMember(Name = "COMMENT")]
        [DataProperty("COMMENT")]
        [XmlProperty("COMMENT")]
        public string Comment { get; set; }

        [DataProperty("DATE_DELETED")]
        public DateTime DateDeleted { get; set; }

        /// <summary>
        /// Created once in the constructor and never replaced, so references taken through
        /// GoodsValue stay valid across parsing and CorrectGoods, which only change its contents.
        /// </summary>
        private readonly ValidatableList<MarketContractGoods> _goods;

        public ValidatableList<MarketContractGoods> GoodsValue
        {
            get { return _goods; }
        }

        [DataMember(Name = "GOODS")]
        [DataProperty("GOODS")]
        [XmlProperty("GOODS")]
        public string Goods
        {
            // Before serializing, each item's Nn is overwritten with its list position, so the XML
            // records the current order. This getter therefore mutates the items, and reading
            // Goods renumbers them.
            get
            {
                for (var i = 0; i < _goods.Count; i++)
                {
                    _goods[i].Nn = i;
                }
                return ObjectXmlSerializer.ToXml(_goods, "GOODS").InnerXml;
            }
            set
            {
                // The list is cleared before parsing, so text that is not well-formed XML leaves
                // no goods at all instead of the previous ones.
                _goods.Clear();

                var doc = new XmlDocument();

                XmlNode node;
                try
                {
                    doc.LoadXml(value);
                    node = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                _goods.AddRange((MarketContractGoods[])ObjectXmlSerializer.FromXml(node, typeof(List<MarketContractGoods>), "GOODS"));

                // Restores the saved order, since Nn was set to the list position when the XML was
                // written: items saved as 0, 1, 2 come back in that order whatever order the XML
                // lists them in.
                _goods.Sort((x, y) => x.Nn.CompareTo(y.Nn));
            }
        }

        private readonly List<MarketContractMember> _members;

        public List<MarketContractMember> MembersValue
        {
            get { return _members; }
        }

        [DataProperty("MEMBERS")]
        [DataMember(Name = "MEMBERS")]
        [XmlProperty("MEMBERS")]
        public string Members
        {
            // Same renumber-then-serialize scheme as Goods, with each member written as a MEMBER
            // element.
            get
            {
                for (var i = 0; i < _members.Count; i++)
                {
                    _members[i].Nn = i;
                }
                return ObjectXmlSerializer.ToXml(_members, "MEMBER").InnerXml;
            }
            // Same clear, parse and sort-by-Nn scheme as the Goods setter; malformed XML leaves
            // the member list empty.
            set
            {
                _members.Clear();

                var doc = new XmlDocument();

                XmlNode node;
                try
                {
                    doc.LoadXml(value);
                    node = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                _members.AddRange((MarketContractMember[])ObjectXmlSerializer.FromXml(node, typeof(List<MarketContractMember>), "MEMBER"));

                _members.Sort((x, y) => x.Nn.CompareTo(y.Nn));
            }
        }

        private readonly List<MarketContractMembersGroup> _membersGroups;

        [IgnoreCopy]
        [EqualityIgnore]
        public List<MarketContractMembersGroup> MembersGroupsValue
        {
            get { return _membersGroups; }
        }

        [DataMember(Name = "MEMBERS_GROUPS")]
        [DataProperty("MEMBERS_GROUPS")]
        [XmlProperty("MEMBERS_GROUPS")]
        public string MembersGroups
        {
            // Renumbers the groups and serializes each under MEMBERS_GROUPS, which is also the
            // name the setter expects when reading them back.
            get
            {
                for (var i = 0; i < _membersGroups.Count; i++)
                {
                    _membersGroups[i].Nn = i;
                }
                return ObjectXmlSerializer.ToXml(_membersGroups, "MEMBERS_GROUPS").InnerXml;
            }
            set
            {
                _membersGroups.Clear();

                var doc = new XmlDocument();

                XmlNode node;
                try
                {
                    doc.LoadXml(value);
                    node = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                _membersGroups.AddRange((MarketContractMembersGroup[])ObjectXmlSerializer.FromXml(node, typeof(List<MarketContractMembersGroup>), "MEMBERS_GROUPS"));

                _membersGroups.Sort((x, y) => x.Nn.CompareTo(y.Nn));
            }
        }

        private readonly ValidatableList<MarketContractSupplier> _suppliers;

        public ValidatableList<MarketContractSupplier> SuppliersValue
        {
            get { return _suppliers; }
        }

        [DataProperty("REC_SUPPLIERS")]
        [DataMember(Name = "REC_SUPPLIERS")]
        [XmlProperty("REC_SUPPLIERS")]
        public string Suppliers
        {
            // Suppliers use the same positional Nn numbering, serialized as SUPPLIER elements.
            get
            {
                for (var i = 0; i < _suppliers.Count; i++)
                {
                    _suppliers[i].Nn = i;
                }
                return ObjectXmlSerializer.ToXml(_suppliers, "SUPPLIER").InnerXml;
            }
            // Clears, parses and sorts suppliers by Nn; malformed XML leaves the list empty.
            set
            {
                _suppliers.Clear();

                var doc = new XmlDocument();

                XmlNode node;
                try
                {
                    doc.LoadXml(value);
                    node = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                _suppliers.AddRange((MarketContractSupplier[])ObjectXmlSerializer.FromXml(node, typeof(List<MarketContractSupplier>), "SUPPLIER"));

                _suppliers.Sort((x, y) => x.Nn.CompareTo(y.Nn));
            }
        }

        /// <summary>
        /// Three-level plan: goods id, then contractor id, then plan parameter, leading to the
        /// value. Entries are created only by the indexer setter, so reading through the indexer
        /// never adds keys.
        /// </summary>
        private readonly Dictionary<Guid, Dictionary<Guid, Dictionary<PlanParameter, PlanParameterValue>>> _plan = new Dictionary<Guid, Dictionary<Guid, Dictionary<PlanParameter, PlanParameterValue>>>();

        public Dictionary<Guid, Dictionary<Guid, Dictionary<PlanParameter, PlanParameterValue>>> PlanValue
        {
            get
            {
                return _plan;
            }
        }

        /// <summary>
        /// Collects every non-null value of one parameter across all goods and contractors, keyed
        /// by goods id. A goods id appears once per contractor holding a value, so with two
        /// contractors planned for the same goods the result holds two pairs with that id. Goods no
        /// longer in _goods and contractors outside the full member list are skipped even if the
        /// dictionary still holds them.
        /// </summary>
        public List<KeyValuePair<Guid, PlanParameterValue>> GetPlanParamsByTypeForGoods(PlanParameter p)
        {
            var result = new List<KeyValuePair<Guid, PlanParameterValue>>();

            // Built once up front instead of inside the filter, since GetFullListOfMembers
            // rebuilds and merges lists on every call.
            var members = GetFullListOfMembers();

            foreach (var s in 
                _plan
                    .Where(x => _goods.Exists(g => g.IdGoodsGlobal == x.Key)))
            {
                foreach (var s1 in s.Value
                    .Where(x => members.Exists(m => m.IdContractorGlobal == x.Key)))
                {
                    foreach (var s2 in s1.Value
                        .Where(x => x.Key == p).AsParallel())
                    {
                        // The check is on the wrapped Value, not on the entry, so an entry created
                        // by the indexer but holding a null value is left out.
                        if (s2.Value.Value != null)
                            result.Add(new KeyValuePair<Guid, PlanParameterValue>(s.Key, s2.Value));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reading a missing goods, contractor or parameter returns the factory's empty value for
        /// that parameter instead of throwing, and adds nothing. Writing creates any missing level,
        /// then a value object from PlanParameterValueFactory.Create, and stores into its Value.
        /// </summary>
        public object this[Guid idGoods, Guid idContractor, PlanParameter planParameter]
        {
            get
            {
                if (!_plan.ContainsKey(idGoods))
                {
                    return PlanParameterValueFactory.Empty(planParameter).Value;
                }

                if (!_plan[idGoods].ContainsKey(idContractor))
                {
                    return PlanParameterValueFactory.Empty(planParameter).Value;
                }

                if (!_plan[idGoods][idContractor].ContainsKey(planParameter))
                {
                    return PlanParameterValueFactory.Empty(planParameter).Value;
                }

                return _plan[idGoods][idContractor][planParameter].Value;
            }

            set
            {
                if (!_plan.ContainsKey(idGoods))
                {
                    _plan.Add(idGoods, new Dictionary<Guid, Dictionary<PlanParameter, PlanParameterValue>>());
                }

                if (!_plan[idGoods].ContainsKey(idContractor))
                {
                    _plan[idGoods].Add(idContractor, new Dictionary<PlanParameter, PlanParameterValue>());
                }

                if (!_plan[idGoods][idContractor].ContainsKey(planParameter))
                {
                    // A null placeholder is added first and replaced just below; the same null
                    // check also repairs an entry that already exists but holds null.
                    _plan[idGoods][idContractor].Add(planParameter, null);
                }

                if (_plan[idGoods][idContractor][planParameter] == null)
                {
                    _plan[idGoods][idContractor][planParameter] = PlanParameterValueFactory.Create(planParameter);
                }

                _plan[idGoods][idContractor][planParameter].Value = value;
            }
        }

        [DataProperty("PLAN")]
        [IgnoreCopy]
        [XmlProperty("PLAN")]
        [EqualityIgnore]
        [DataMember(Name = "PLAN")]
        public string Plan
        {
            // Emits one PLAN element per goods, contractor and parameter triple, filtered the same
            // way as GetPlanParamsByTypeForGoods. Contractors known only through a group are
            // included only after their group's members are in ContractorsInGroups, so the cache
            // state at the moment of reading changes what is written.
            get
            {
                var members = GetFullListOfMembers();
                var doc = new XmlDocument();
                var root = doc.AddNode("XML");
                foreach (var s in  
                    _plan
                        .Where(x => _goods.Exists(g => g.IdGoodsGlobal == x.Key)))
                {
                    foreach (var s1 in s.Value
                        .Where(x => members.Exists(m => m.IdContractorGlobal == x.Key)))
                    {
                        foreach (var s2 in s1.Value)
                        {
                            var plan = root.AddNode("PLAN");
                            plan.AddNode("ID_GOODS_GLOBAL", s.Key);
                            plan.AddNode("ID_CONTRACTOR_GLOBAL", s1.Key);
                            plan.AddNode("PLAN_PARAMETER", s2.Key.ToString());
                            var param = s2.Value;
                            // A null value still yields a PLAN element with ids and parameter but
                            // without VALUE; the setter skips such rows, so they vanish on reload.
                            if (param.Value != null)
                            {
                                ObjectXmlSerializer.ToXml(plan, param.Value, "VALUE", true);
                            }
                        }
                    }
                }
                return doc.InnerXml;
            }
            set
            {
                // Cleared before parsing, so malformed XML or a document without an XML root
                // leaves the plan empty.
                _plan.Clear();

                var doc = new XmlDocument();

                XmlNode node;
                try
                {
                    doc.LoadXml(value);
                    node = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                if (node == null) return;

                var nodeList = node.SelectNodes("PLAN");
                if (nodeList != null)
                    foreach (XmlNode plan in nodeList)
                    {
                        var guidGoods = plan.GetGuid("ID_GOODS_GLOBAL");
                        var guidContactor = plan.GetGuid("ID_CONTRACTOR_GLOBAL");
                        PlanParameter p;
                        // Unlike the other enum setters this parse is case-sensitive, and rows
                        // whose parameter name does not match are dropped silently.
                        if (Enum.TryParse(plan.GetString("PLAN_PARAMETER"), out p))
                        {
                            var pNode = plan.SelectSingleNode("VALUE");
                            if (pNode != null)
                            {
                                // The expected value type comes from a throwaway value object for
                                // the parameter, so the type written as VALUE must match what the
                                // factory reports for that parameter.
                                var val = ObjectXmlSerializer.FromXml(pNode, PlanParameterValueFactory.Create(p).ValueType, null);
                                // Goes through the indexer setter, which builds any missing
                                // dictionary levels.
                                this[guidGoods, guidContactor, p] = val;
                            }
                        }
                    }
            }
        }

        Guid IBusinessObject.RowGuid
        {
            get { return IdMarketContract; }
        }

        long IBusinessObject.RowId
        {
            // Always 0; the contract is identified by RowGuid instead.
            get { return 0; }
        }

        string IBusinessObject.RowText
        {
            get { return Name; }
        }

        [DataMember(Name = "PLAN_PURCHASE_SUM")]
        [DataProperty("PLAN_PURCHASE_SUM")]
        [XmlProperty("PLAN_PURCHASE_SUM")]
        public decimal PlanPurchaseSum { get; set; }

        [DataProperty("PLAN_SALE_SUM")]
        [XmlProperty("PLAN_SALE_SUM")]
        [DataMember(Name = "PLAN_SALE_SUM")]
        public decimal PlanSaleSum { get; set; }

        [DataProperty("IS_NET")]
        public bool IsNet { get; set; }

        [DataProperty("IS_CENTER")]
        public bool IsCenter { get; set; }

        /// <summary>
        /// Cache of contractors per member group, keyed by the group id's string form, with each
        /// entry holding the list of members loaded for that group. It belongs to this instance,
        /// and GetFullListOfMembers reads every entry in it.
        /// </summary>
        [EqualityIgnore]
        [IgnoreCopy]
        public SharpMemoryCache.TrimmingMemoryCache ContractorsInGroups
        {
            get
            {
                return contractorInContractorGroupsCache;
            }
        }

        private SharpMemoryCache.TrimmingMemoryCache contractorInContractorGroupsCache
            = new SharpMemoryCache.TrimmingMemoryCache("contractorInContractorGroupsCache", null);

        [EqualityIgnore]
        [IgnoreCopy]
        public CacheItemPolicy CachePolicy
        {
            get
            {
                return policy;
            }
        }

        /// <summary>
        /// A CacheItemPolicy with default settings, which set no expiration; every group entry is
        /// added with this same instance.
        /// </summary>
        private CacheItemPolicy policy
            = new CacheItemPolicy();

        /// <summary>
        /// Loads members only for groups whose id string is not yet a cache key, and makes no call
        /// at all when every group is cached. The loop then walks all groups and caches any group
        /// with loaded members. A group for which nothing was loaded gets no entry, so it is
        /// requested again on the next call.
        /// </summary>
        public void LoadContractorsFromContractorsGroup()
        {
            // A lazy query over the cache keys, enumerated again for each group tested below.
            var inCache = ContractorsInGroups.Select(s => s.Key);
            var MembersGroupsNotInCache = MembersGroupsValue.Where(w => !inCache.Contains(w.IdContractorGroupGlobal.ToString())).ToList();
            if (MembersGroupsNotInCache.Count > 0)
            {
                var bl = new MarketContractBl();
                var members = bl.MembersGroupMembersLoad(MembersGroupsNotInCache).AsParallel();

                foreach (var group in MembersGroupsValue)
                {
                    // Reading .Value requires every loaded member to carry a group id; a null one
                    // throws InvalidOperationException here.
                    var collection = members.Where(w => (w.IdContractorGroupGlobal.Value == group.IdContractorGroupGlobal)).ToList();
                    if (collection.Count > 0)
                    {
                        ContractorsInGroups.Add(group.IdContractorGroupGlobal.ToString(), collection, policy);
                    }
                }
            }
        }

        /// <summary>
        /// Keys are copied into a list before removal, so the loop does not enumerate the cache
        /// while removing from it.
        /// </summary>
        public void ClearContractorsInGroups()
        {
            if (ContractorsInGroups.Count() > 0)
            {
                var stringList = ContractorsInGroups.Select(s => s.Key).ToList().AsParallel();

                foreach (var key in stringList)
                {
                    ContractorsInGroups.Remove(key);
                }
            }
        }

        /// <summary>
        /// Direct members come first, then members of each cached group whose contractor id is not
        /// yet present. With direct members A and B and groups holding B, C and C, D, the result is
        /// A, B, C, D. Every cached value must be a List of MarketContractMember, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public List<MarketContractMember> GetFullListOfMembers()
        {
            var members = new List<MarketContractMember>();

            members.AddRange(MembersValue);

            var result = ContractorsInGroups.Select(s => (List<MarketContractMember>)(s.Value)).ToList();

            foreach (var list in result)
            {
                var newMembers =
                    list.Where(w => !members.Select(s => s.IdContractorGlobal).Contains(w.IdContractorGlobal))
                        .ToList();
                if (newMembers.Count > 0)
                {
                    members.AddRange(newMembers);
                }
            }

            return members;
        }

        [DataProperty("PLAN_SALE_SUM_DATE_FROM")]
        [DataMember(Name = "PLAN_SALE_SUM_DATE_FROM")]
        [XmlProperty("PLAN_SALE_SUM_DATE_FROM")]
        public DateTime PlanSaleSumDateFrom { get; set; }

        [DataProperty("PLAN_SALE_SUM_DATE_TO")]
        [DataMember(Name = "PLAN_SALE_SUM_DATE_TO")]
        [XmlProperty("PLAN_SALE_SUM_DATE_TO")]
        public DateTime PlanSaleSumDateTo { get; set; }

        private readonly ValidatableList<SaleSumPlanParameter> _planSaleSumByContractor;

        [EqualityIgnore]
        [IgnoreCopy]
        public ValidatableList<SaleSumPlanParameter> PlanSaleSumByContractorValue
        {
            get
            {
                return _planSaleSumByContractor;
            }
        }

        /// <summary>
        /// Written as PLAN_STRING elements holding Id, IsGroup and Summ, one per row in list order;
        /// IsGroup tells whether Id names a contractor or a contractor group.
        /// </summary>
        [DataProperty("PLAN_SALE_SUM_BY_CONTRACTOR")]
        [DataMember(Name = "PLAN_SALE_SUM_BY_CONTRACTOR")]
        [XmlProperty("PLAN_SALE_SUM_BY_CONTRACTOR")]
        public string PlanSaleSumByContractor
        {
            get
            {
                var doc = new XmlDocument();
                var root = doc.AddNode("XML");

                foreach (var p in _planSaleSumByContractor)
                {
                    var n = root.AddNode("PLAN_STRING");
                    n.AddNode("Id", p.Id);
                    n.AddNode("IsGroup", p.IsGroup);
                    n.AddNode("Summ", p.Summ);
                }

                return doc.InnerXml;
            }
            set
            {
                // Cleared before parsing, so text that is not well-formed XML leaves no sale-sum
                // rows.
                _planSaleSumByContractor.Clear();

                var doc = new XmlDocument();

                XmlNode root;
                try
                {
                    doc.LoadXml(value);
                    root = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                var nodeList = root.SelectNodes("PLAN_STRING");
                foreach (XmlNode plan in nodeList)
                {
                    var p = new SaleSumPlanParameter
                    {
                        Id = plan.GetGuid("Id"),
                        IsGroup = plan.GetBool("IsGroup"),
                        Summ = plan.GetDecimal("Summ")
                    };
                    _planSaleSumByContractor.Add(p);
                }
            }
        }

        private readonly ValidatableList<SumAndBonusPlanParameter> _planByContractor;

        [IgnoreCopy]
        [EqualityIgnore]
        public ValidatableList<SumAndBonusPlanParameter> PlanByContractorValue
        {
            get
            {
                return _planByContractor;
            }
        }

        [DataProperty("PLAN_BY_CONTRACTOR")]
        [DataMember(Name = "PLAN_BY_CONTRACTOR")]
        [XmlProperty("PLAN_BY_CONTRACTOR")]
        public string PlanByContractor
        {
            // Each row becomes a PLAN element with three sum thresholds and three matching
            // bonuses. The Parameter node is always the numeric code of PlanParameter.PurchaseSum,
            // whatever the row's own Parameter holds, so after a save and reload every row reads
            // back with that code.
            get
            {
                var doc = new XmlDocument();
                var root = doc.AddNode("XML");

                foreach (var p in _planByContractor)
                {
                    var n = root.AddNode("PLAN");
                    n.AddNode("Id", p.Id);
                    n.AddNode("IsGroup", p.IsGroup);
                    n.AddNode("Parameter", (long)Convert.ToInt16(PlanParameter.PurchaseSum));
                    n.AddNode("Summ1", p.Summ1);
                    n.AddNode("Summ2", p.Summ2);
                    n.AddNode("Summ3", p.Summ3);
                    n.AddNode("Bonus1", p.Bonus1);
                    n.AddNode("Bonus2", p.Bonus2);
                    n.AddNode("Bonus3", p.Bonus3);
                }

                return doc.InnerXml;
            }
            set
            {
                // Cleared first; malformed XML leaves the list empty, as with the other plan
                // strings.
                _planByContractor.Clear();

                var doc = new XmlDocument();

                XmlNode root;
                try
                {
                    doc.LoadXml(value);
                    root = doc.SelectSingleNode("XML");
                }
                catch
                {
                    return;
                }

                var nodeList = root.SelectNodes("PLAN");
                foreach (XmlNode plan in nodeList)
                {
                    var p = new SumAndBonusPlanParameter()
                    {
                        Id = plan.GetGuid("Id"),
                        IsGroup = plan.GetBool("IsGroup"),
                        Parameter = plan.GetShort("Parameter"),
                        Summ1 = plan.GetDecimal("Summ1"),
                        Summ2 = plan.GetDecimal("Summ2"),
                        Summ3 = plan.GetDecimal("Summ3"),
                        Bonus1 = plan.GetDecimal("Bonus1"),
                        Bonus2 = plan.GetDecimal("Bonus2"),
                        Bonus3 = plan.GetDecimal("Bonus3")
                    };

                    _planByContractor.Add(p);
                }

            }
        }

        [DataProperty("PLAN_CONTROL_COLUMN")]
        [DataMember(Name = "PLAN_CONTROL_COLUMN")]
        [XmlProperty("PLAN_CONTROL_COLUMN")]
        public string PlanControlColumn { get; set; }

        /// <summary>
        /// PlanControlColumn names one sum property of the row type, and the bonus property is
        /// found by putting "Bonus" before that name's last character: "Summ2" pairs with "Bonus2".
        /// Each row yields its Id, IsGroup and those two values, with 0 for a property that is
        /// missing or not readable. An empty or null PlanControlColumn yields an empty list.
        /// </summary>
        public List<BonusDualWithId> GetPlanParamFor100PercColumn()
        {
            var result = new List<BonusDualWithId>();

            if (!string.IsNullOrEmpty(PlanControlColumn))
            {
                // The row type comes from the bound list's item type, so both properties are
                // looked up once, not per row.
                var type = ListBindingHelper.GetListItemType(PlanByContractorValue);
                var propertyName = PlanControlColumn ;
                var property = type.GetProperty(propertyName);
                var propertyBonusName = "Bonus" + propertyName.Last();
                var propertyBonus = type.GetProperty(propertyBonusName);
                foreach (var row in PlanByContractorValue)
                {
                    var value = new decimal(0);
                    if (property != null && property.CanRead)
                    {
                        value = Convert.ToDecimal(property.GetValue(row, null));
                    }

                    var bonus = new decimal(0);
                    if (propertyBonus != null && propertyBonus.CanRead)
                    {
                        bonus = Convert.ToDecimal(propertyBonus.GetValue(row, null));
                    }
                    result.Add(new BonusDualWithId {Bonus = bonus, Value = value, Id = row.Id, IsGroup = row.IsGroup});
                }
            }
            return result;
        }

        [DataProperty("BONUS_UNIT_FOR_PURCHASE")]
        [DataMember(Name = "BONUS_UNIT_FOR_PURCHASE")]
        [XmlProperty("BONUS_UNIT_FOR_PURCHASE")]
        public short BonusUnitForPurchase { get; set; }

        [IgnoreCopy]
        public BonusUnitForPurchase BonusUnitForPurchaseValue
        {
            get { return (BonusUnitForPurchase) BonusUnitForPurchase; }
            set { BonusUnitForPurchase = Convert.ToInt16(value); }
        }

        #endregion

        #region Методы


        /// <summary>
        /// Removes contractor plan rows whose Id no longer matches a grid row of the same kind:
        /// contractor rows are checked against contractor ids, group rows against group ids. It
        /// reads MembersForGrid only, so FillMembersForGrid must run after member changes or live
        /// rows may be removed. The rows are gathered with ToList before any removal so the list is
        /// not changed while it is being enumerated.
        /// </summary>
        public void CleanParamsForContractor()
        {
            var delIParams = 
                PlanByContractorValue.Where(
                    w => 
                    (!w.IsGroup && !MembersForGrid.Where(wm => !wm.IsGroup).Select(s => s.IdContractorGlobal).Contains(w.Id)) || 
                    (w.IsGroup && !MembersForGrid.Where(wg => wg.IsGroup).Select(s => s.IdContractorGroupGlobal.Value).Contains(w.Id))
                    ).ToList();

            foreach (var p in delIParams)
            {
                PlanByContractorValue.Remove(p);
            }
        }

        /// <summary>
        /// Same matching rule as CleanParamsForContractor, applied to the sale-sum plan rows.
        /// </summary>
        public void CleanSaleSumPlanParamsForContractor()
        {
            var delIParams =
                PlanSaleSumByContractorValue.Where(
                    w =>
                    (!w.IsGroup && !MembersForGrid.Where(wm => !wm.IsGroup).Select(s => s.IdContractorGlobal).Contains(w.Id)) ||
                    (w.IsGroup && !MembersForGrid.Where(wg => wg.IsGroup).Select(s => s.IdContractorGroupGlobal.Value).Contains(w.Id))
                    ).ToList();

            foreach (var p in delIParams)
            {
                PlanSaleSumByContractorValue.Remove(p);
            }
        }

        /// <summary>
        /// First removes every plan entry whose parameter is not in the given list, then clears
        /// contractor plan lists that do not fit the contract type. Entries to remove are gathered
        /// first, because removing from a dictionary while enumerating it throws. Only parameter
        /// entries are removed; a contractor or goods level left empty stays in place.
        /// </summary>
        public void CorrectPlanValue(List<PlanParameter> planParameterList)
        {
            var contractGuid = Guid.Empty;
            var goodsGuid = Guid.Empty;
            var del = new List<Tuple<Guid, Guid, PlanParameter>>();
            foreach (var goods in PlanValue)
            {
                contractGuid = goods.Key;
                foreach (var contractor in goods.Value)
                {
                    goodsGuid = contractor.Key;
                    foreach (var param in contractor.Value)
                    {
                        if (!planParameterList.Contains(param.Key))
                        {
                            // The tuple holds the first-level key, the second-level key and the
                            // parameter in the same order they are read back by the removal loop
                            // below.
                            del.Add(new Tuple<Guid, Guid, PlanParameter>(contractGuid, goodsGuid, param.Key));
                        }
                    }
                }
            }

            foreach (var delElem in del)
            {
                PlanValue[delElem.Item1][delElem.Item2].Remove(delElem.Item3);
            }

            // Purchase sum plans survive only for a Purchase contract not counted by Quantity;
            // Store, Sale and Mixed contracts lose them, and so does Purchase by Quantity.
            if
                ((ContractTypeValue != Enums.ContractType.Purchase)
                ||
                (ContractTypeValue == Enums.ContractType.Purchase && ContractByValue == Enums.ContractBy.Quantity)
                )
            {
                PlanByContractorValue.Clear();
            }

            // Likewise sale sum plans survive only for a Sale contract not counted by Quantity;
            // Mixed clears both lists.
            if
                ((ContractTypeValue != Enums.ContractType.Sale)
                ||
                (ContractTypeValue == Enums.ContractType.Sale && ContractByValue == Enums.ContractBy.Quantity)
                )
            {
                PlanSaleSumByContractorValue.Clear();
            }
        }

        /// <summary>
        /// Replaces each goods item with a copy whose purchase figures are zeroed unless the
        /// contract is Purchase or Mixed, and whose sale figures are zeroed unless it is Sale or
        /// Mixed; a Store contract zeroes both. Only the properties listed here are carried over to
        /// the copies.
        /// </summary>
        public void CorrectGoods()
        {
            var goods = _goods
                .Select(x =>
                        new MarketContractGoods
                        {
                            BackMargin = x.BackMargin,
                            Code = x.Code,
                            Barcode = x.Barcode,
                            IdGoods = x.IdGoods,
                            IdGoodsGlobal = x.IdGoodsGlobal,
                            Important = x.Important,
                            Name = x.Name,
                            Nn = x.Nn,
                            Producer = x.Producer,
                            PurchaseBonus =
                                (ContractTypeValue == Enums.ContractType.Purchase ||
                                 ContractTypeValue == Enums.ContractType.Mixed)
                                    ? x.PurchaseBonus
                                    : 0,
                            PurchaseBonusByContractor =
                                (ContractTypeValue == Enums.ContractType.Purchase ||
                                 ContractTypeValue == Enums.ContractType.Mixed)
                                    ? x.PurchaseBonusByContractor
                                    : 0,
                            PurchaseQty =
                                (ContractTypeValue == Enums.ContractType.Purchase ||
                                 ContractTypeValue == Enums.ContractType.Mixed)
                                    ? x.PurchaseQty
                                    : 0,
                            SaleBonus = (ContractTypeValue == Enums.ContractType.Sale || ContractTypeValue == Enums.ContractType.Mixed)
                                            ? x.SaleBonus
                                            : 0,
                            SaleBonusByContractor =
                                (ContractTypeValue == Enums.ContractType.Sale || ContractTypeValue == Enums.ContractType.Mixed)
                                    ? x.SaleBonusByContractor
                                    : 0,
                            SaleQty = (ContractTypeValue == Enums.ContractType.Sale || ContractTypeValue == Enums.ContractType.Mixed)
                                          ? x.SaleQty
                                          : 0,
                            SalesPriority = x.SalesPriority,
                            SipPrice = x.SipPrice,
                            ValidationHandler = x.ValidationHandler
                        }).ToList();

            // Contents are swapped in place, so the same list instance and its validation callback
            // are kept.
            _goods.Clear();
            _goods.AddRange(goods);
        }

        #endregion

    }

}
