/*
 * Exposes GOODS_INFORMATION records to the business layer by forwarding each call to one shared
 * GOODS_INFORMATION_DALC instance, which mainDALC also returns. Attributes mark List and Load as
 * read operations and the typed saves as read-write.
 */
using System.Collections.Generic;
using System.Xml;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof(UNIT_BL))]
    [DisplayNameEx("Справка по товару")]
    public class GOODS_INFORMATION_BL : BusinessLogicBase, IBusinessLogicMembers
    {
        private GOODS_INFORMATION_DALC dalc = new GOODS_INFORMATION_DALC();

        [OperationSecurityType(OperationSecurityTypes.R)]
        public IList<GOODS_INFORMATION> List(string filter)
        {
            return dalc.List(filter);
        }

        [OperationSecurityType(OperationSecurityTypes.R)]
        public GOODS_INFORMATION Load(long itemId)
        {
            var item = dalc.Load(itemId);
            return item;
        }

        [OperationSecurityType(OperationSecurityTypes.RW)]
        public long Save(GOODS_INFORMATION item)
        {
            // The user id is always passed as 0.
            var id = dalc.Save(0, item);
            return id;
        }

        [OperationSecurityType(OperationSecurityTypes.RW)]
        public IList<ErrorInfo> SaveList(XmlDocument doc)
        {
            return dalc.SaveList(0, doc);
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        public void Delete(long pItemId, bool pDeleting)
        {
            dalc.Delete(pItemId, pDeleting);
        }

        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            IList<DomainObject> result = new List<DomainObject>();
            // Copies the items one by one, because an IList<GOODS_INFORMATION> cannot be returned
            // as an IList<DomainObject>.
            foreach (var gi in dalc.List(pFilter))
                result.Add(gi);
            return result;
        }

        public DomainObject Load(long pItemId, EMode pMode)
        {
            return Load(pItemId);
        }

        public long Save(DomainObject pItem, EMode pMode)
        {
            // pMode is ignored. An argument that is not a GOODS_INFORMATION reaches dalc.Save as
            // null.
            return dalc.Save(0, pItem as GOODS_INFORMATION);
        }
    }
}
