/*
 * Exposes goods-kind operations to the security layer, with each operation marked as a Load or
 * Save. Every call is forwarded to one GOODS_KIND_DALC instance, which mainDALC also hands to
 * BusinessLogicBase.
 */
using System.Collections;
using ralraRex.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Common;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server
{
	[DisplayNameEx("Виды номенклатуры")]
    [SecurityPluginBaseWrapper(typeof(GOODS_KIND_BL))]
	public class GOODS_KIND_BL : BusinessLogicBase, IDictionaryBL {
		private GOODS_KIND_DALC dalc = new GOODS_KIND_DALC();

		public GOODS_KIND_BL() {}

        [OperationSecurityType(OperationSecurityTypes.Load)]
		public ArrayList List(string filter) {
			ArrayList list = (ArrayList)dalc.List(filter);
			return list;
		}

        [OperationSecurityType(OperationSecurityTypes.Load)]
		public GOODS_KIND GetRow(long itemId) {
			// Builds a filter text such as ID_GOODS_KIND = 42 for itemId 42 and reuses the list
			// procedure. Returns its first row or null; the cast requires the DALC list to be an
			// ArrayList.
			ArrayList list = (ArrayList)dalc.List("ID_GOODS_KIND = " + itemId.ToString());
			if (list.Count > 0) {
				GOODS_KIND item = list[0] as GOODS_KIND;
				return item;
			}

			return null;
		}

        [OperationSecurityType(OperationSecurityTypes.Load)]
		public DomainObject Load(long itemId) {
			GOODS_KIND item = dalc.Load(itemId);
			return item;
		}

        [OperationSecurityType(OperationSecurityTypes.Save)]
		public void Delete(long itemId, bool deleting) {
			dalc.Delete(itemId, deleting);
		}

        [OperationSecurityType(OperationSecurityTypes.Save)]
		public long Save(GOODS_KIND item) {
			// The user id passed to the DALC is always 0.
			long id = dalc.Save(0, item);
			return id;
		}

		public override DALCBase mainDALC {
			get { return dalc; }
		}
	}
}
