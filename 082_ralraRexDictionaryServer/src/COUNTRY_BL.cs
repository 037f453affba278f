/*
 * Country business logic that hands each operation to a COUNTRY_DALC field, also exposed as
 * mainDALC. GetRow filters List by ID, while Load uses the DALC's own load procedure.
 * FindCountryOrCreateNew returns an existing country by name, or saves a new one and returns it.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using System.Collections.Generic;
using System.Collections;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    [DisplayNameEx("Страны")]
    [SecurityPluginBaseWrapper(typeof(COUNTRY_BL))]
    public class COUNTRY_BL : BusinessLogicBase, IDictionaryBL
    {
        private COUNTRY_DALC dalc = new COUNTRY_DALC();

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList List(string filter)
        {
            var c = dalc.List(filter);
            // The cast works only if the DALC's list is an ArrayList instance. Any other IList
            // type throws InvalidCastException.
            return (ArrayList)c;
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public BusinessObjects.COUNTRY GetRow(long itemId)
        {
            // Returns the first match, or null when nothing matches. The as cast also gives null
            // if the first item is not a COUNTRY.
            var rows = dalc.List("ID_COUNTRY = " + itemId.ToString());
            if (rows.Count > 0)
            {
                BusinessObjects.COUNTRY row = rows[0] as BusinessObjects.COUNTRY;
                return row;
            }
            else
            {
                return null;
            }
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            BusinessObjects.COUNTRY item = dalc.Load(itemId);
            return item;
        }


        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public long Save(COUNTRY item)
        {
            // The user ID here is always 0, whereas FindCountryOrCreateNew passes the current
            // user's ID.
            long res = dalc.Save(0, item);

            return res;
        }

        public BusinessObjects.COUNTRY FindCountryOrCreateNew(string countryName)
        {
            return dalc.FindCountryOrCreateNew(countryName);
        }

        public override DALCBase mainDALC
        {
            get
            {
                return dalc;
            }
        }
    }
}
