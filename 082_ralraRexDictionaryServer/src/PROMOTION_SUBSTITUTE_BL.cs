/*
 * Exposes promotion substitutes through the dictionary interface. List delegates to one
 * PROMOTION_SUBSTITUTE_DALC, and mainDALC reports that same object as the main data access.
 */
using System.Collections;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using Dapper;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;


namespace ralraRex.Dictionary.Server
{
    [DisplayNameEx("Замены")]
    [SecurityPluginBaseWrapper(typeof(PROMOTION_SUBSTITUTE))]
    public class PROMOTION_SUBSTITUTE_BL : BusinessLogicBase, IDictionaryBL
	{	

		/// <summary>
		/// A single data-access object is shared by List and mainDALC for the lifetime of this
		/// instance.
		/// </summary>
		private PROMOTION_SUBSTITUTE_DALC dalcSubstitute = new PROMOTION_SUBSTITUTE_DALC();

        #region IDictionaryBL Members

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public ArrayList List(string filter)
		{
            var result = dalcSubstitute.List(filter);
            // The cast succeeds for null and for an ArrayList; any other IList returned by the
            // data layer would throw InvalidCastException.
            ArrayList el = (ArrayList)result;
			return el;
		}

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public PROMOTION GetRow(long itemId)
		{
            return null;
		}

		[OperationSecurityType(OperationSecurityTypes.Select)]
		public DomainObject Load(long itemId)
		{
			return null;
		}

		[OperationSecurityType(OperationSecurityTypes.Delete)]
		public void Delete(long itemId, bool deleting)
		{
		}

		[OperationSecurityType(OperationSecurityTypes.Save)]
		public long Save(PROMOTION item)
		{
			return 0;
		}
		#endregion

		#region BusinessLogicBase Members

		public override DALCBase mainDALC
		{
			get { return dalcSubstitute; }
		}
		#endregion
    }
}
