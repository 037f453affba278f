/*
 * A business-logic layer for links between contractors and contractor groups. Every method
 * delegates to the single CONTRACTOR_2_CONTRACTOR_GROUP_DALC created with the object, and security
 * attributes mark each operation as Read or Save. The constructor enables named descriptors on
 * that DALC before any call is made, and mainDALC exposes the same instance to BusinessLogicBase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Interfaces;

using ralraRex.Common;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Группировка контрагента к другому контрагенту
    /// </summary>
    [DisplayNameEx("Группы контрагентов")]
    [SecurityPluginBaseWrapper(typeof(CONTRACTOR_2_CONTRACTOR_GROUP_BL))]
    public class CONTRACTOR_2_CONTRACTOR_GROUP_BL : BusinessLogicBase, IDictionaryBL
    {
        /// <summary>
        /// Экземпляр класса слоя данных
        /// </summary>
        private CONTRACTOR_2_CONTRACTOR_GROUP_DALC dalc = new CONTRACTOR_2_CONTRACTOR_GROUP_DALC();
        
        public CONTRACTOR_2_CONTRACTOR_GROUP_BL()
        {
            // Set once here, before any list, save or delete can reach the DALC.
            dalc.useNamedDescriptors = true;
        }

        /// <summary>
        /// Получить список объектов CONTRACTOR_2_CONTRACTOR_GROUP
        /// </summary>
        /// <param name="filter">описывает условие выборки объектов</param>
        /// <returns>список объектов</returns>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList List(string filter)
        {
            // The "as" cast yields null when the DALC returns an IList that is not an ArrayList,
            // so callers must allow for null.
            ArrayList arrayList = dalc.List(filter) as ArrayList;
            return arrayList;
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList GetList(Hashtable hastFilter)
        {
            // Builds the filter "ID_PRODUCER=<id>". A missing key gives null, which
            // Convert.ToInt64 turns into 0, so the filter becomes "ID_PRODUCER=0". A non-numeric
            // value throws.
            long idProducer = Convert.ToInt64(hastFilter["ID_PRODUCER"]);
            return dalc.List(string.Format("{0}={1}", "ID_PRODUCER", idProducer));
        }

        /// <summary>
        /// Сохраните объект CONTRACTOR_2_CONTRACTOR_GROUP в базе данных
        /// </summary>
        /// <param name="item">объект CONTRACTOR_2_CONTRACTOR_GROUP</param>
        /// <returns>ИД сохраненного CONTRACTOR_2_CONTRACTOR_GROUP</returns>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(CONTRACTOR_2_CONTRACTOR_GROUP item)
        {
            // Saves with user id 0. The DALC always sends @itemId as 0 and returns the id the
            // procedure reports.
            long itemId = dalc.Save(0, item);	
            return itemId;
        }
		
		/// <summary>
        /// Удалите объект CONTRACTOR_2_CONTRACTOR_GROUP из базы данных
        /// </summary>
        /// <param name="itemId">ИД удаляемого CONTRACTOR_2_CONTRACTOR_GROUP</param>
		/// <param name="deleting"></param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }


        #region Члены IBusinessLogicMembers

        public DomainObject Load(long itemId)
        {
            return null;
        }

        #endregion

        #region Члены BusinessLogicBase

        /// <summary>
        /// Returns the same DALC instance used by every method in this class.
        /// </summary>
        public override DALCBase mainDALC
        {
            get
            {
                return dalc;
            }
        }

        #endregion

    }
}
