/*
 * Builds a full promotion object from three data-access objects: the header row first, then the
 * substitute and addition lists. Both child lists are fetched by the same promotion id plus a type
 * code. Together these calls produce one object graph.
 */
using System.Collections;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Продвижение
    /// </summary>
    [SecurityPluginBaseWrapper(typeof(PROMOTION))]
    [DisplayNameEx("Продвижение")]
    public class PROMOTION_BL : BusinessLogicBase, IDictionaryBL
    {
        /// <summary>
        /// Each of these loaders opens its own connection per call, so one Load makes three
        /// separate round trips with no shared transaction.
        /// </summary>
        PROMOTION_SUBSTITUTE_DALC dalcSubstitute = new PROMOTION_SUBSTITUTE_DALC();
        PROMOTION_ADDITION_DALC dalcAddition = new PROMOTION_ADDITION_DALC();
        PROMOTION_DALC dalcPromotion = new PROMOTION_DALC();

        #region IDictionaryBL Members
        [OperationSecurityType(OperationSecurityTypes.Select)]
        public ArrayList List(string filter)
        {
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public PROMOTION GetRow(long itemId)
        {
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public DomainObject Load(long itemId)
        {
            // If the promotion load fails, its error reaches the caller and the child lists are not
            // loaded.
            var item = dalcPromotion.Load(itemId);
            // Type 1 asks the item-list procedure for substitutes and type 2 for additions; both
            // loaders call the same procedure, so swapping the numbers would swap the lists.
            item.SUBSTITUTES = dalcSubstitute.Load(itemId, 1);
            item.ADDITIONS = dalcAddition.Load(itemId, 2);
            return item;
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
            get { return null; }
        }
        #endregion
    }
}
