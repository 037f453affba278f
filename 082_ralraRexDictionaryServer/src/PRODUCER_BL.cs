/*
 * Exposes the producer dictionary to callers by passing each call to one shared PRODUCER_DALC
 * instance, which does all the database work. Listing and loading return rows from it. Save either
 * serialises a PRODUCER object or forwards raw XML to the same save procedure. Import returns a
 * DataSet, and FindProducerOrCreateNew reuses a row matching name and country or inserts one. The
 * attributes tag the dictionary methods with an operation kind (select, save or delete); Import
 * and FindProducerOrCreateNew carry no such tag.
 */
using System.Collections;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx;
using System.Data.Common;
using System.Data;

namespace ralraRex.Dictionary.Server
{
	/// <summary>
	/// Производители
	/// </summary>
	[DisplayNameEx("Производители")]
	[SecurityPluginBaseWrapper(typeof(PRODUCER_BL))]
	public class PRODUCER_BL : BusinessLogicBase, IDictionaryBL
	{	

		/// <summary>
		/// The same data-access object serves every call on this instance and is also what mainDALC
		/// returns, so both paths share one set of settings.
		/// </summary>
		private PRODUCER_DALC dalc = new PRODUCER_DALC();

		#region IDictionaryBL Members

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public ArrayList List(string filter)
		{
            ArrayList el = ((ArrayList)dalc.List (filter));
			return el;
		}

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public PRODUCER GetRow(long itemId)
		{
            // The downcast holds because Load passes on the PRODUCER built by the data layer.
            return (PRODUCER)Load(itemId);
		}

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public DomainObject Load(long itemId)
		{
			PRODUCER aitem = dalc.Load(itemId);
			return aitem;
		}

		[OperationSecurityType(OperationSecurityTypes.Delete)]
		public void Delete(long itemId, bool deleting)
		{
			dalc.Delete(itemId, deleting);
		}

		[OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(PRODUCER item)
		{
            // Passes 0 as the user id; the data layer returns the stored row id, which is handed
            // straight back.
            long res = dalc.Save(0, item);
            return res;
		}



        public System.Data.DataSet Import(string xmlData)
        {
            // Import is static on the data layer, so it opens its own connection and does not go
            // through the dalc field.
            return ralraRex.Dictionary.Server.PRODUCER_DALC.Import(xmlData);    
        }
        

		[OperationSecurityType(OperationSecurityTypes.Save)]
        public void Save(string xmlData)
		{
			dalc.Save(0, xmlData);
		}

        public PRODUCER FindProducerOrCreateNew(string producerName, long idCountry)
        {
            return dalc.FindProducerOrCreateNew(producerName, idCountry);
        }
		#endregion

		#region BusinessLogicBase Members

		public override DALCBase mainDALC
		{
			get { return dalc; }
		}
		#endregion
    }
}
