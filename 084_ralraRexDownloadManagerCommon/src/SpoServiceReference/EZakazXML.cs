namespace ralraRex.DownloadManager.Common.SpoServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="standard.data.taltalia.ru")]
    public class EZakazXML : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Agent[] agentField;
        
        private DrugStore[] drugStoreField;
        
        private EndUser[] endUserField;
        
        private ThirdParty thirdPartyField;
        
        private Blading[] bladingField;
        
        private Category[] categoryListField;
        
        private System.DateTime creationDateField;

        private bool creationDateFieldSpecified;
        
        private string ezakazTypeField;
        
        private string spoTypeField;
        
        private string correlationIdField;
        
        private Faulty[] faultyField;
        
        private Item[] itemField;
        
        private ItemDescription[] itemDescriptionField;
        
        private OrderSession[] orderSessionsField;
        
        private ExtendedPrice[] pricesField;
        
        private Producer[] producerField;
        
        private string schemaVerField;
        
        private XItem[] xitemField;
        
        private Instruction[] instructionField;
        
        private Photo[] photoField;
        
        private Barcode[] barcodeField;
        
        private ATC[] atcField;
        
        private FarmGroup[] farmGroupField;
        
        private GoodsGroup[] goodsGroupField;
        
        private EsToFarmGroup[] esToFarmGroupField;
        
        private EsToGoodsGroup[] esToGoodsGroupField;
        
        private NearestPharmacy nearestPharmacyField;
        
        private NearestPharmacy[] nearestPharmaciesField;
        
        private InnToAtc[] innToAtcField;
        
        private EsToAtc[] esToAtcField;
        
        private InnToGoodsGroup[] innToGoodsGroupField;
        
        private InnToFarmGroup[] innToFarmGroupField;
        
        private Region[] regionField;
        
        private HumanBody[] humanBodyField;
        
        private Illness[] illnessField;
        
        private IllnessToFarmGroup[] illnessToFarmGroupField;
        
        private Country[] countryField;
        
        private long rowTsField;

        private bool rowTsFieldSpecified;
        
        private string statusStringField;
        
        private WebRequestProperty webRequestPropertiesField;
        
        private string sessionGuidField;
        
        private CardOfTheGoods[] cardOfTheGoodsField;
        
        private long totalRowCountField;

        private bool totalRowCountFieldSpecified;
        
        private long filterRowCountField;

        private bool filterRowCountFieldSpecified;
        
        private long someIdField;

        private bool someIdFieldSpecified;
        
        private GoodsCategory[] goodsCategoryField;
        
        private OrderDelivery[] orderDeliveryField;
        
        private bool searchByRecipeField;

        private bool searchByRecipeFieldSpecified;
        
        private long errorCodeField;

        private bool errorCodeFieldSpecified;
        
        private string errorMessageField;
        
        private string[] parameterField;
        
        private DrugstoreCategory[] drugstoreCategoryField;
        
        private DrugsByItems[] drugsByItemsField;
        
        private PetPharmacy[] petPharmacyField;
        
        private bool itsPetPharmacyField;

        private bool itsPetPharmacyFieldSpecified;
        
        private Settings[] settingField;
        
        private string smsStrField;
        
        private string smsPhoneStrField;
        
        [System.Xml.Serialization.XmlElementAttribute("agent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=0)]
        public Agent[] agent {
            get {
                return this.agentField;
            }
            set {
                this.agentField = value;
                this.RaisePropertyChanged("agent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("drugStore", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public DrugStore[] drugStore {
            get {
                return this.drugStoreField;
            }
            set {
                this.drugStoreField = value;
                this.RaisePropertyChanged("drugStore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("endUser", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=2)]
        public EndUser[] endUser {
            get {
                return this.endUserField;
            }
            set {
                this.endUserField = value;
                this.RaisePropertyChanged("endUser");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public ThirdParty thirdParty {
            get {
                return this.thirdPartyField;
            }
            set {
                this.thirdPartyField = value;
                this.RaisePropertyChanged("thirdParty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("blading", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=4)]
        public Blading[] blading {
            get {
                return this.bladingField;
            }
            set {
                this.bladingField = value;
                this.RaisePropertyChanged("blading");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("categoryList", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=5)]
        public Category[] categoryList {
            get {
                return this.categoryListField;
            }
            set {
                this.categoryListField = value;
                this.RaisePropertyChanged("categoryList");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public System.DateTime creationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
                this.RaisePropertyChanged("creationDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationDateSpecified {
            get {
                return this.creationDateFieldSpecified;
            }
            set {
                this.creationDateFieldSpecified = value;
                this.RaisePropertyChanged("creationDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string ezakazType {
            get {
                return this.ezakazTypeField;
            }
            set {
                this.ezakazTypeField = value;
                this.RaisePropertyChanged("ezakazType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string spoType {
            get {
                return this.spoTypeField;
            }
            set {
                this.spoTypeField = value;
                this.RaisePropertyChanged("spoType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string correlationId {
            get {
                return this.correlationIdField;
            }
            set {
                this.correlationIdField = value;
                this.RaisePropertyChanged("correlationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("faulty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=10)]
        public Faulty[] faulty {
            get {
                return this.faultyField;
            }
            set {
                this.faultyField = value;
                this.RaisePropertyChanged("faulty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=11)]
        public Item[] item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("item");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("itemDescription", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=12)]
        public ItemDescription[] itemDescription {
            get {
                return this.itemDescriptionField;
            }
            set {
                this.itemDescriptionField = value;
                this.RaisePropertyChanged("itemDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("orderSessions", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=13)]
        public OrderSession[] orderSessions {
            get {
                return this.orderSessionsField;
            }
            set {
                this.orderSessionsField = value;
                this.RaisePropertyChanged("orderSessions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prices", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=14)]
        public ExtendedPrice[] prices {
            get {
                return this.pricesField;
            }
            set {
                this.pricesField = value;
                this.RaisePropertyChanged("prices");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("producer", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=15)]
        public Producer[] producer {
            get {
                return this.producerField;
            }
            set {
                this.producerField = value;
                this.RaisePropertyChanged("producer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=16)]
        public string schemaVer {
            get {
                return this.schemaVerField;
            }
            set {
                this.schemaVerField = value;
                this.RaisePropertyChanged("schemaVer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("xitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=17)]
        public XItem[] xitem {
            get {
                return this.xitemField;
            }
            set {
                this.xitemField = value;
                this.RaisePropertyChanged("xitem");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("instruction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=18)]
        public Instruction[] instruction {
            get {
                return this.instructionField;
            }
            set {
                this.instructionField = value;
                this.RaisePropertyChanged("instruction");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("photo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=19)]
        public Photo[] photo {
            get {
                return this.photoField;
            }
            set {
                this.photoField = value;
                this.RaisePropertyChanged("photo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("barcode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=20)]
        public Barcode[] barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
                this.RaisePropertyChanged("barcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("atc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=21)]
        public ATC[] atc {
            get {
                return this.atcField;
            }
            set {
                this.atcField = value;
                this.RaisePropertyChanged("atc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("farmGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=22)]
        public FarmGroup[] farmGroup {
            get {
                return this.farmGroupField;
            }
            set {
                this.farmGroupField = value;
                this.RaisePropertyChanged("farmGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("goodsGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=23)]
        public GoodsGroup[] goodsGroup {
            get {
                return this.goodsGroupField;
            }
            set {
                this.goodsGroupField = value;
                this.RaisePropertyChanged("goodsGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("esToFarmGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=24)]
        public EsToFarmGroup[] esToFarmGroup {
            get {
                return this.esToFarmGroupField;
            }
            set {
                this.esToFarmGroupField = value;
                this.RaisePropertyChanged("esToFarmGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("esToGoodsGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=25)]
        public EsToGoodsGroup[] esToGoodsGroup {
            get {
                return this.esToGoodsGroupField;
            }
            set {
                this.esToGoodsGroupField = value;
                this.RaisePropertyChanged("esToGoodsGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=26)]
        public NearestPharmacy nearestPharmacy {
            get {
                return this.nearestPharmacyField;
            }
            set {
                this.nearestPharmacyField = value;
                this.RaisePropertyChanged("nearestPharmacy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("nearestPharmacies", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=27)]
        public NearestPharmacy[] nearestPharmacies {
            get {
                return this.nearestPharmaciesField;
            }
            set {
                this.nearestPharmaciesField = value;
                this.RaisePropertyChanged("nearestPharmacies");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("innToAtc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=28)]
        public InnToAtc[] innToAtc {
            get {
                return this.innToAtcField;
            }
            set {
                this.innToAtcField = value;
                this.RaisePropertyChanged("innToAtc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("esToAtc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=29)]
        public EsToAtc[] esToAtc {
            get {
                return this.esToAtcField;
            }
            set {
                this.esToAtcField = value;
                this.RaisePropertyChanged("esToAtc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("innToGoodsGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=30)]
        public InnToGoodsGroup[] innToGoodsGroup {
            get {
                return this.innToGoodsGroupField;
            }
            set {
                this.innToGoodsGroupField = value;
                this.RaisePropertyChanged("innToGoodsGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("innToFarmGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=31)]
        public InnToFarmGroup[] innToFarmGroup {
            get {
                return this.innToFarmGroupField;
            }
            set {
                this.innToFarmGroupField = value;
                this.RaisePropertyChanged("innToFarmGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("region", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=32)]
        public Region[] region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
                this.RaisePropertyChanged("region");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("humanBody", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=33)]
        public HumanBody[] humanBody {
            get {
                return this.humanBodyField;
            }
            set {
                this.humanBodyField = value;
                this.RaisePropertyChanged("humanBody");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("illness", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=34)]
        public Illness[] illness {
            get {
                return this.illnessField;
            }
            set {
                this.illnessField = value;
                this.RaisePropertyChanged("illness");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("illnessToFarmGroup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=35)]
        public IllnessToFarmGroup[] illnessToFarmGroup {
            get {
                return this.illnessToFarmGroupField;
            }
            set {
                this.illnessToFarmGroupField = value;
                this.RaisePropertyChanged("illnessToFarmGroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("country", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=36)]
        public Country[] country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
                this.RaisePropertyChanged("country");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=37)]
        public long rowTs {
            get {
                return this.rowTsField;
            }
            set {
                this.rowTsField = value;
                this.RaisePropertyChanged("rowTs");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rowTsSpecified {
            get {
                return this.rowTsFieldSpecified;
            }
            set {
                this.rowTsFieldSpecified = value;
                this.RaisePropertyChanged("rowTsSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=38)]
        public string statusString {
            get {
                return this.statusStringField;
            }
            set {
                this.statusStringField = value;
                this.RaisePropertyChanged("statusString");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=39)]
        public WebRequestProperty webRequestProperties {
            get {
                return this.webRequestPropertiesField;
            }
            set {
                this.webRequestPropertiesField = value;
                this.RaisePropertyChanged("webRequestProperties");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=40)]
        public string sessionGuid {
            get {
                return this.sessionGuidField;
            }
            set {
                this.sessionGuidField = value;
                this.RaisePropertyChanged("sessionGuid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cardOfTheGoods", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=41)]
        public CardOfTheGoods[] cardOfTheGoods {
            get {
                return this.cardOfTheGoodsField;
            }
            set {
                this.cardOfTheGoodsField = value;
                this.RaisePropertyChanged("cardOfTheGoods");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=42)]
        public long totalRowCount {
            get {
                return this.totalRowCountField;
            }
            set {
                this.totalRowCountField = value;
                this.RaisePropertyChanged("totalRowCount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalRowCountSpecified {
            get {
                return this.totalRowCountFieldSpecified;
            }
            set {
                this.totalRowCountFieldSpecified = value;
                this.RaisePropertyChanged("totalRowCountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=43)]
        public long filterRowCount {
            get {
                return this.filterRowCountField;
            }
            set {
                this.filterRowCountField = value;
                this.RaisePropertyChanged("filterRowCount");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool filterRowCountSpecified {
            get {
                return this.filterRowCountFieldSpecified;
            }
            set {
                this.filterRowCountFieldSpecified = value;
                this.RaisePropertyChanged("filterRowCountSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=44)]
        public long someId {
            get {
                return this.someIdField;
            }
            set {
                this.someIdField = value;
                this.RaisePropertyChanged("someId");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool someIdSpecified {
            get {
                return this.someIdFieldSpecified;
            }
            set {
                this.someIdFieldSpecified = value;
                this.RaisePropertyChanged("someIdSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("goodsCategory", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=45)]
        public GoodsCategory[] goodsCategory {
            get {
                return this.goodsCategoryField;
            }
            set {
                this.goodsCategoryField = value;
                this.RaisePropertyChanged("goodsCategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("orderDelivery", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=46)]
        public OrderDelivery[] orderDelivery {
            get {
                return this.orderDeliveryField;
            }
            set {
                this.orderDeliveryField = value;
                this.RaisePropertyChanged("orderDelivery");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=47)]
        public bool searchByRecipe {
            get {
                return this.searchByRecipeField;
            }
            set {
                this.searchByRecipeField = value;
                this.RaisePropertyChanged("searchByRecipe");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool searchByRecipeSpecified {
            get {
                return this.searchByRecipeFieldSpecified;
            }
            set {
                this.searchByRecipeFieldSpecified = value;
                this.RaisePropertyChanged("searchByRecipeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=48)]
        public long errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
                this.RaisePropertyChanged("errorCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool errorCodeSpecified {
            get {
                return this.errorCodeFieldSpecified;
            }
            set {
                this.errorCodeFieldSpecified = value;
                this.RaisePropertyChanged("errorCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=49)]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
                this.RaisePropertyChanged("errorMessage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("parameter", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=50)]
        public string[] parameter {
            get {
                return this.parameterField;
            }
            set {
                this.parameterField = value;
                this.RaisePropertyChanged("parameter");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("drugstoreCategory", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=51)]
        public DrugstoreCategory[] drugstoreCategory {
            get {
                return this.drugstoreCategoryField;
            }
            set {
                this.drugstoreCategoryField = value;
                this.RaisePropertyChanged("drugstoreCategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("drugsByItems", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=52)]
        public DrugsByItems[] drugsByItems {
            get {
                return this.drugsByItemsField;
            }
            set {
                this.drugsByItemsField = value;
                this.RaisePropertyChanged("drugsByItems");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("petPharmacy", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=53)]
        public PetPharmacy[] petPharmacy {
            get {
                return this.petPharmacyField;
            }
            set {
                this.petPharmacyField = value;
                this.RaisePropertyChanged("petPharmacy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=54)]
        public bool itsPetPharmacy {
            get {
                return this.itsPetPharmacyField;
            }
            set {
                this.itsPetPharmacyField = value;
                this.RaisePropertyChanged("itsPetPharmacy");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool itsPetPharmacySpecified {
            get {
                return this.itsPetPharmacyFieldSpecified;
            }
            set {
                this.itsPetPharmacyFieldSpecified = value;
                this.RaisePropertyChanged("itsPetPharmacySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("setting", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=55)]
        public Settings[] setting {
            get {
                return this.settingField;
            }
            set {
                this.settingField = value;
                this.RaisePropertyChanged("setting");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=56)]
        public string smsStr {
            get {
                return this.smsStrField;
            }
            set {
                this.smsStrField = value;
                this.RaisePropertyChanged("smsStr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=57)]
        public string smsPhoneStr {
            get {
                return this.smsPhoneStrField;
            }
            set {
                this.smsPhoneStrField = value;
                this.RaisePropertyChanged("smsPhoneStr");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
