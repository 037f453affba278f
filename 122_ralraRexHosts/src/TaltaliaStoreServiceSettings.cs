/*
 * Holds the store-exchange settings as one business object. Properties marked DataProperty are
 * filled when TaltaliaStoreServiceSettingsBl loads the settings, and those marked XmlProperty go
 * into the XML it saves. The store list is filled from a second result set and goes back out only
 * as an id array. Expire hours arrive as text on the data side and leave as an int, and the
 * IBusinessObject members return constants, so every instance has the same row identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.TorviLor.Server
{
    public class TaltaliaStoreServiceSettings : IBusinessObject
    {
        private string _login;

        private string _pass;

        private string _url;

        private int _expireHours;

        /// <summary>
        /// Created once and never replaced; Stores hands out this same list, so the loader fills it
        /// with AddRange instead of assigning a new one.
        /// </summary>
        private readonly List<DataRowItem> _stores = new List<DataRowItem>();

        private int _clientId;

        private bool _onlySupplierCodes;

        private long _supplierId;

        [XmlProperty("CLIENT_ID")]
        [DataProperty("CLIENT_ID")]
        public int ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        [DataProperty("LOGIN")]
        [XmlProperty("LOGIN")]
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        [XmlProperty("PASS")]
        [DataProperty("PASS")]
        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        [DataProperty("URL")]
        [XmlProperty("URL")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// The pharmacy's name the store exchange sends with its id (084).
        /// </summary>
        [DataProperty("CLIENT_NAME")]
        [XmlProperty("CLIENT_NAME")]
        public string ClientName { get; set; }

        /// <summary>
        /// The exchange is set up once it has the store's address and the pharmacy's id (084).
        /// </summary>
        public bool IsInstalled
        {
            // Both parts are needed. Url "a" with ClientId 0 gives false, and so does ClientId 5
            // with a null or empty Url; a Url of only spaces counts as set.
            get { return !string.IsNullOrEmpty(_url) && _clientId > 0; }
        }

        [DataProperty("SUPPLIER_ID")]
        [XmlProperty("SUPPLIER_ID")]
        public long SupplierId
        {
            get { return _supplierId; }
            set { _supplierId = value; }
        }

        [DataProperty("ONLY_SUPPLIER_CODES")]
        [XmlProperty("ONLY_SUPPLIER_CODES")]
        public bool OnlySupplierCodes
        {
            get { return _onlySupplierCodes; }
            set { _onlySupplierCodes = value; }
        }

        [XmlProperty("DISABLE_UPLOAD_PRICE_LIST")]
        [DataProperty("DISABLE_UPLOAD_PRICE_LIST")]
        public bool DisableUploadPriceList { get; set; }

        public List<DataRowItem> Stores
        {
            get { return _stores; }
        }

        [XmlProperty("ID_STORE")]
        public long[] StoresLong
        {
            // Builds a new array on each read, in Stores order, so changes to the array do not
            // reach the list, and with no stores the array is empty. There is no setter, so the
            // ids only leave through the XML and come back in through Stores.
            get { return _stores.ConvertAll(i => i.Id).ToArray(); }
        }

        [XmlProperty("EXPIRE_HOURS")]
        public int ExpireHours
        {
            get { return _expireHours; }
            set { _expireHours = value; }
        }

        [DataProperty("EXPIRE_HOURS")]
        public string ExpireHoursString
        {
            // Write-only path for the data side: int.TryParse sets _expireHours to 0 when the text
            // is null or not a number, so "abc" replaces any earlier value with 0.
            set { int.TryParse(value, out _expireHours); }
        }
        #region Реализация интерфейса IBusinessObject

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
            get { return string.Empty; }
        }

        #endregion
    }
}
