/*
 * Business-logic front for scaling ratios that forwards almost every call to a SCALING_RATIO_DALC
 * it owns, marking each operation readable or writable through OperationSecurityType attributes.
 * Either constructor creates the DALC, with the default or a supplied connection string, and Init
 * then switches it to named descriptors before any call is made. Interface overloads that take an
 * EMode ignore the mode and delegate to the plain versions. FindBaseScalingRatio holds the only
 * own logic: it picks the id of the goods item's 1/1 ratio, preferring a row that is not deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.MetaData.Interfaces;

using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    [DisplayNameEx("Коэффициенты пересчёта")]
    [SecurityPluginBaseWrapper(typeof(SCALING_RATIO_BL))]
    public class SCALING_RATIO_BL : BusinessLogicBase, IDictionaryBL, IBusinessLogicMembers
    {
        /// <summary>
        /// The single data-access object for this class, also handed to the base class through
        /// mainDALC.
        /// </summary>
        SCALING_RATIO_DALC dalc;

        public SCALING_RATIO_BL()
        {
            dalc = new SCALING_RATIO_DALC();
            Init();
        }

        public SCALING_RATIO_BL(string conncetionString)
        {
            dalc = new SCALING_RATIO_DALC(conncetionString);
            Init();
        }

        private void Init()
        {
            // Called from both constructors, so the DALC is configured the same way whichever
            // connection string was used.
            dalc.useNamedDescriptors = true;
        }

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        [Obsolete("In new developments use LoadUniversal technology")]
        public ArrayList List(string filter) 
        {
            // The DALC returns its list wrapped by ArrayList.Adapter, which is itself an
            // ArrayList, so this as-cast yields the list rather than null.
            ArrayList res = dalc.List(filter) as ArrayList;
            return res;
        }

        #region IBusinessLogicMembers Members

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            // pMode is not used. Items are copied one by one into a new List<DomainObject> so the
            // result fits the interface's element type.
            List<DomainObject> resultList = new List<DomainObject>();
            foreach (SCALING_RATIO scale in dalc.List(pFilter))
            {
                resultList.Add(scale);
            }
            return resultList;
        }

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public ArrayList GetList(long ObjectId)
        {
            // Goes through the base LoadUniversal with a single ID_GOODS parameter, filtering on
            // ObjectId.
            ArrayList res = dalc.LoadUniversal(new ParamSet("ID_GOODS", ObjectId)) as ArrayList;
            return res;
        }

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public IList GetList(Hashtable hastFilter)
        {
            // If the hashtable has no ID_GOODS key, the indexer yields null and that null is what
            // the ParamSet carries.
            return dalc.LoadUniversal(new ParamSet("ID_GOODS", hastFilter["ID_GOODS"] ));
        }

        #endregion

        /// <summary>
        /// Load SCALING_RATIO by ID_SCALING_RATIO from view MV_SCALING_RATIO
        /// </summary>
        /// <returns>SCALING_RATIO</returns>
        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public DomainObject Load(long itemId)
        {
            SCALING_RATIO res = dalc.Load(itemId);
            return res;
        }

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            return  Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public long Save(SCALING_RATIO item) 
        {
            // The user id sent to the DALC is always 0 on this path.
            long res = dalc.Save(0, item);
            return res;
        }

        #region IBusinessLogicMembers Members

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public long Save(DomainObject item, EMode pMode)
        {
            // Cast with as, so an item of any other type reaches Save as null.
            return Save(item as SCALING_RATIO);
        }

        #endregion

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public long FindBaseScalingRatio(long idGoods)
        {
            // Looks for ratios of this goods item whose numerator and denominator are both 1. For
            // example, idGoods 42 gives the filter " NUMERATOR = 1 AND DENOMINATOR = 1 AND
            // ID_GOODS = 42 ".
            ArrayList scList = List(string.Format(" NUMERATOR = 1 AND DENOMINATOR = 1 AND ID_GOODS = {0} ", idGoods));
            if (scList != null && scList.Count > 0)
            {
                if (scList.Count == 1)
                {
                    return ((SCALING_RATIO)scList[0]).ID_SCALING_RATIO;
                }
                else
                {
                    // With several matches, the first row whose DATE_DELETED is still
                    // DateTime.MinValue wins. Rows [id 5 deleted, id 7 not deleted] return 7; if
                    // every row has a deletion date, the first row's id is returned.
                    foreach (SCALING_RATIO current in scList)
                    {
                        if (current.DATE_DELETED == DateTime.MinValue)
                        {
                            return current.ID_SCALING_RATIO;
                        }
                    }
                    return ((SCALING_RATIO)scList[0]).ID_SCALING_RATIO;
                }
            }
            else
            {
                // A null or empty result is treated as an error instead of returning a default id
                // such as 0.
                throw new Exception("Для товара не указана базовая единица измерения.");
            }
        }

        /// <summary>
        /// Gives the base class the same DALC instance that every method here uses.
        /// </summary>
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        public bool WarnBeforeCreateNew(long idGoods)
        {
            return dalc.WarnBeforeCreateNew(idGoods);
        }

        public long GetOrCreateScalingRatio(long idGoods, int denominator)
        {
            return dalc.GetOrCreateScalingRatio(idGoods, denominator);
        }

        public SCALING_RATIO_LITE LoadScalingRatio(long idScalingRatio)
        {
            return dalc.LoadScalingRatio(idScalingRatio);
        }
    }
}
