/*
 * Business logic over external-exchange option rows. Every read goes through the DALC's List with
 * a text filter that the list procedure receives. GetRow and GetOptionsForContractor each take the
 * first row of a filtered list, or null. UpdateContractorImportFolder builds on
 * GetOptionsForContractor to either create a new options row for the contractor or change the
 * import folder on the row it found. mainDALC hands the same dalc instance to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.MetaData.Client;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    [DisplayNameEx("Страны")]
    [SecurityPluginBaseWrapper(typeof(OPTIONS_EXTERNAL_EXCHANGE_DATA_BL))]
    public class OPTIONS_EXTERNAL_EXCHANGE_DATA_BL : BusinessLogicBase, IDictionaryBL
    {
        /// <summary>
        /// One DALC per BL instance; the list reads here and mainDALC all use this same object.
        /// </summary>
        private OPTIONS_EXTERNAL_EXCHANGE_DATA_DALC dalc = new OPTIONS_EXTERNAL_EXCHANGE_DATA_DALC();

        #region IDictionaryBL Members

        [OperationSecurityType(OperationSecurityTypes.View)]
        public ArrayList List(string filter)
        {
            ArrayList al = (ArrayList)dalc.List(filter);
            return al;
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public OPTIONS_EXTERNAL_EXCHANGE_DATA GetRow(long itemId)
        {
            // The filter is a text condition on the id column; when nothing matches, the list is
            // empty and null is returned.
            ArrayList al = (ArrayList)dalc.List("ID_OPTIONS_EXTERNAL_EXCHANGE_DATA = " + itemId.ToString());
            if (al.Count > 0)
            {
                OPTIONS_EXTERNAL_EXCHANGE_DATA item = al[0] as OPTIONS_EXTERNAL_EXCHANGE_DATA;
                return item;
            }
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public DomainObject Load(long itemId)
        {
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(Int64 itemId, bool deleting)
        {
        }

        #endregion

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        // <summary>
        /// Получения параметров для контрагента
        /// </summary>
        /// <param name="idContractor"></param>
        /// <returns></returns>
        [OperationSecurityType(OperationSecurityTypes.View)]
        public OPTIONS_EXTERNAL_EXCHANGE_DATA GetOptionsForContractor(Int64 idContractor)
        {
            // Matches on contractor id; if several rows match, only the first one returned is
            // used.
            var res = (ArrayList)dalc.List(string.Format("ID_CONTRACTOR = {0}", idContractor));
            
            // Guards against a null list as well as an empty one before taking the first element.
            return res != null && res.Count > 0 ? res[0] as OPTIONS_EXTERNAL_EXCHANGE_DATA : null;
        }

        /// <summary>
        /// Обновление настроек обмена для контрагента
        /// </summary>
        /// <param name="idContractor"></param>
        /// <param name="importFolder"></param>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void UpdateContractorImportFolder(Int64 idContractor, string importFolder)
        {
            // Reading first decides between insert and update; a new row is built with only the
            // contractor id and folder set, so its other fields keep their defaults.
            var exeOptions = GetOptionsForContractor(idContractor);

            if (exeOptions == null)
            {
                exeOptions = new OPTIONS_EXTERNAL_EXCHANGE_DATA {ID_CONTRACTOR = idContractor, FOLDER_INVOICE_IMPORT = importFolder};
                Insert(exeOptions);
            }
            else
            {
                // Only the folder changes; the other settings of the fetched row are sent back
                // exactly as they were read.
                exeOptions.FOLDER_INVOICE_IMPORT = importFolder;
                Update(exeOptions);
            }
        }
    }
}
