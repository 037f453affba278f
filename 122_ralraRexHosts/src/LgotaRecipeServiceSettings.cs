/*
 * Holds the service's settings: client id, base URL, a set of feature flags, two enum choices
 * stored as text, and a list of store rows parsed from an XML string. The Url setter strips a
 * trailing .asmx page so that the three service URLs can be derived by appending fixed page names.
 * The store list is not serialized. It is rebuilt from StoresXml whenever that string is set and
 * again after deserialization. The IBusinessObject identity members return fixed values.
 */
using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Xml;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
    /// <summary>
    /// Класс описывает внутренние настройки сервиса ЛЛО
    /// Храним настройки в XML
    /// </summary>
    [Serializable]
    public class LgotaRecipeServiceSettings : IBusinessObject
    {

        [NonSerialized] private List<DataRowItem> _stores = new List<DataRowItem>();

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Formatter deserialization does not run field initializers, so the list is recreated
            // here before RefreshStores clears it and refills it from the restored _storesXml.
            _stores = new List<DataRowItem>();
            RefreshStores();
        }

        private string _clientId;
        private string _url;
        private string _storesXml;
        private bool _recipeExchange;
        private bool _sendRemain;
        private bool _loadMedAppointments;
        private bool _getGosContract;
        private bool _shipmentAndOrderExchange;
        private bool _getSupplierOfferAndAgreement=false;

        private MovementGKAction _movementGKAction;
        private DocumentOnBasisOrders _documentOnBasisOrders;

        [XmlProperty("GET_SUPPLIER_OFFER_AND_AGREEMENT", false)]
        [DataProperty("GET_SUPPLIER_OFFER_AND_AGREEMENT")]
        public bool GetSupplierOfferAndAgreement
        {
            get { return _getSupplierOfferAndAgreement; }
            set { _getSupplierOfferAndAgreement = value; }
        }

        [XmlProperty("CLIENT_ID")]
        [DataProperty("CLIENT_ID")]
        public string ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        [XmlProperty("URL")]
        [DataProperty("URL")]
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                // The URL is normalised on every assignment, so a value can be read back different
                // from the one that was set.
                _url = CorrectUrl(_url);
            }
        }

        private string CorrectUrl(string url)
        {
            // The check ignores case. Any URL not ending in .asmx, or a null URL, is kept as
            // given.
            if (url == null || !url.ToLower().EndsWith(".asmx")) return url;

            int len = url.LastIndexOf('/');
            if (len != -1) 
                return url.Substring(0, len);

            return url;
        }

        private string CombineUrl(string path1, string path2)
        {
            if (path1 == null) throw new ArgumentNullException("path1");
            if (path2 == null) throw new ArgumentNullException("path2");

            if (!path1.EndsWith("/")) path1 += "/";

            return path1 + path2;
        }

       

        public string LgotaRecipeServiceUrl
        {
            get
            {
                return CombineUrl(Url, "RecipeService.asmx");
            }
        }

        public string LgotaContractServiceUrl
        {
            get
            {
                return CombineUrl(Url, "ContractService.asmx");
            }
        }

        public string LgotaDrugstoreServiceUrl
        {
            get
            {
                return CombineUrl(Url, "DrugstoreService.asmx");
            }
        }

        /// <summary>
        /// Exposes the list that RefreshStores fills. Edits made to it are not written back to
        /// StoresXml.
        /// </summary>
        [XmlProperty("STORE")]
        public List<DataRowItem> Stores
        {
            get
            {
                return _stores;
            }
        }

        [DataProperty("STORES")]
        [EqualityIgnore]
        public string StoresXml
        {
            get { return _storesXml; }
            set
            {
                _storesXml = value;
                // Setting the string rebuilds the list at once, so Stores always reflects the last
                // StoresXml assigned.
                RefreshStores();
            }
        }

        private void RefreshStores()
        {
            // The list is cleared first, so null or malformed XML leaves it empty rather than
            // stale.
            _stores.Clear();

            XmlDocument xmlDocument;

            try
            {
                xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(_storesXml);
            }
            catch
            {
                xmlDocument = null;
            }

            if (xmlDocument == null) return;

            // Reads a DataRowItem array from the STORE entries under the document's XML root
            // element, then copies the items into the list.
            DataRowItem[] storeItems = (DataRowItem[]) ObjectXmlSerializer.FromXml(xmlDocument.SelectSingleNode("XML"), typeof (DataRowItem[]), "STORE"); 
            foreach (DataRowItem store in storeItems)
            {
                _stores.Add( store );
            }
        }

        /// <summary>
        /// RowGuid, RowId and RowText return constants, so every settings object reports the same
        /// identity.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 1; }
        }

        public string RowText
        {
            get { return ""; }
        }

        public bool IsServiceInstalled
        {
            // The service counts as installed only when both Url and ClientId are non-empty.
            get { return ! String.IsNullOrEmpty(Url) && ! String.IsNullOrEmpty(ClientId); }
        }

        [XmlProperty("RECIPE_EXCHANGE")]
        [DataProperty("RECIPE_EXCHANGE")]
        public bool RecipeExchange
        {
            get { return _recipeExchange; }
            set { _recipeExchange = value; }
        }

        [DataProperty("SEND_REMAIN")]
        [XmlProperty("SEND_REMAIN")]
        public bool SendRemain
        {
            get { return _sendRemain; }
            set { _sendRemain = value; }
        }

        [XmlProperty("LOAD_MED_APPOINTMENTS")]
        [DataProperty("LOAD_MED_APPOINTMENTS")]
        public bool LoadMedAppointments
        {
            get { return _loadMedAppointments; }
            set { _loadMedAppointments = value; }
        }

        [XmlProperty("GET_GOS_CONTRACT")]
        [DataProperty("GET_GOS_CONTRACT")]
        public bool GetGosContract
        {
            get { return _getGosContract; }
            set { _getGosContract = value; }
        }

        [DataProperty("SHIPMENT_AND_ORDER_EXCHANGE")]
        [XmlProperty("SHIPMENT_AND_ORDER_EXCHANGE")]
        public bool ShipmentAndOrderExchange
        {
            get { return _shipmentAndOrderExchange; }
            set { _shipmentAndOrderExchange = value; }
        }
        /// <summary>
        /// отсылка информации в ЛЛО о движении ГК
        /// </summary>
        public MovementGKAction MovementGKAction { get => _movementGKAction; set => _movementGKAction = value; }
        [XmlProperty("MOVEMENT_GK_ACTION")]
        [DataProperty("MOVEMENT_GK_ACTION")]
        public string MovementGkActionString
        {
            get { return MovementGKAction.ToString(); }
            set
            {
                MovementGKAction FMovementGKAction;

                // Parsing ignores case. Text that does not parse falls back to Bind. Enum.TryParse
                // also accepts numeric text.
                if(!Enum.TryParse(value, true, out FMovementGKAction))
                { MovementGKAction = MovementGKAction.Bind; }
                else
                    MovementGKAction = FMovementGKAction;
            }
        }

        public DocumentOnBasisOrders DocumentOnBasisOrders { get => _documentOnBasisOrders; set => _documentOnBasisOrders = value; }

        [XmlProperty("DOCUMENT_ON_BASIS_ORDERS")]
        [DataProperty("DOCUMENT_ON_BASIS_ORDERS")]
        public string DocumentOnBasisOrdersString
        {
            get { return DocumentOnBasisOrders.ToString(); }
            set
            {
                DocumentOnBasisOrders FDocumentOnBasisOrders;

                // Unparsable text falls back to BillAndInvoiceOut, case-insensitively, the same
                // way as MovementGkActionString.
                if (!Enum.TryParse(value, true, out FDocumentOnBasisOrders))
                { DocumentOnBasisOrders = DocumentOnBasisOrders.BillAndInvoiceOut; }
                else
                    DocumentOnBasisOrders = FDocumentOnBasisOrders;
            }
        }
        bool _recipeReserve = false;
        [DataProperty("RECIPE_RESERVE")]
        [XmlProperty("RECIPE_RESERVE", false)]
        public bool RecipeReserve { get => _recipeReserve; set => _recipeReserve = value; }

        bool _replicationInfoExchange;
        [DataProperty("REPLICATION_INFO_EXCHANGE")]
        [XmlProperty("REPLICATION_INFO_EXCHANGE", false)]
        public bool ReplicationInfoExchange { get => _replicationInfoExchange;  set => _replicationInfoExchange = value; }

        bool _getRecipeReestr;
        [XmlProperty("GET_RECIPE_REESTR", false)]
        [DataProperty("GET_RECIPE_REESTR")]
        public bool GetRecipeReestr { get => _getRecipeReestr; set => _getRecipeReestr = value; }
    }
}
