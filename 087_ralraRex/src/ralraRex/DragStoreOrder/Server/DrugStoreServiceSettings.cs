/*
 * Holds the drug store service settings as one business object: login, password hash, URL, expiry
 * hours and the list of stores. Data and XML property attributes map each member to a column or
 * element name. Some members serve only one direction: StoresLong is used for XML output and
 * ExpireHoursString for data input.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.DragStoreOrder.Server
{
    public class DrugStoreServiceSettings : IBusinessObject
    {
        private readonly List<DataRowItem> _stores = new List<DataRowItem>();

        private string _login;
        [XmlProperty("LOGIN")]
        [DataProperty("LOGIN")]
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        private string _passHash;
        [XmlProperty("PASS_HASH")]
        [DataProperty("PASS_HASH")]
        public string PassHash
        {
            get { return _passHash; }
            set { _passHash = value; }
        }

        private string _url;
        [DataProperty("URL")]
        [XmlProperty("URL")]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public List<DataRowItem> Stores
        {
            get { return _stores; }
        }

        [XmlProperty("ID_STORE")]
        public long[] StoresLong
        {
            // Projects each store's Id into a new array on every read, so changing the returned
            // array does not touch Stores.
            get { return _stores.ConvertAll(i => i.Id).ToArray(); }
        }

        private int _expireHours;
        [XmlProperty("EXPRIRE_HOURS")]
        public int ExpireHours
        {
            get { return _expireHours; }
            set { _expireHours = value; }
        }

        [DataProperty("EXPRIRE_HOURS")]
        public string ExpireHoursString
        {
            set
            {
                // A value that does not parse as an int sets ExpireHours to 0 rather than
                // throwing.
                int.TryParse(value, out _expireHours);
            }
        }

        public System.Guid RowGuid
        {
            get { return System.Guid.Empty; }
        }

        public long RowId
        {
            get { return 1; }
        }

        public string RowText
        {
            get { return string.Empty; }
        }
    }
}
