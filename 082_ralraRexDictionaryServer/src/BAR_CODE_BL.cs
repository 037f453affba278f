/*
 * Business-logic plugin for goods barcodes that hands nearly all work to one BAR_CODE_DALC. That
 * DALC is built either from a given connection string or with the default constructor, and is told
 * to use named descriptors. Listing takes several forms: a raw filter string, a goods id from a
 * hashtable or parameter, or a batch of goods ids with a barcode type, which returns tuples. Find
 * builds a filter from the goods id and optional code and returns the first match or null.
 * GetGoodsIdsByGtin maps a code to the goods that carry it.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

#endregion using

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Description of BAR_CODE_BL.
    /// </summary>

    [DisplayNameEx("Штрих-код")]
    [SecurityPluginBaseWrapper(typeof(BAR_CODE_BL))]
    public class BAR_CODE_BL : BusinessLogicBase, IBusinessLogicMembers
    {
        /// <summary>
        /// Assigned in either constructor and not replaced afterwards; mainDALC returns it.
        /// </summary>
        BAR_CODE_DALC dalc;

        /// <summary>
        /// Создание объекта, передается строка соединения
        /// </summary>
        public BAR_CODE_BL(String connectionString)
        {
            dalc = new BAR_CODE_DALC (connectionString);
            dalc.useNamedDescriptors = true; // возвращать полное описание объекта, если оно существует
        }

        public BAR_CODE_BL()
        {
            dalc = new BAR_CODE_DALC();
            dalc.useNamedDescriptors = true; // возвращать полное описание объекта, если оно существует
        }
        #region List

        [OperationSecurityType(OperationSecurityTypes.read)]
        [Obsolete("Используйте метод List(string filter, bool pIsTrue)")]
        public ArrayList List(string filter)
        {
            // The as cast yields null when the DALC's list is not an ArrayList. Both Find
            // overloads check for that null.
            ArrayList r = dalc.List(filter) as ArrayList;
            return r;
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList GetList(Hashtable hastFilter)
        {
            // Only ID_GOODS is read from the hashtable, and a missing key converts to 0. Example:
            // 42 gives the filter ID_GOODS=42.
            long idGoods = Convert.ToInt64(hastFilter["ID_GOODS"], System.Globalization.CultureInfo.InvariantCulture);
            return this.dalc.List(string.Format("{0}={1}", "ID_GOODS", idGoods));
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList<BAR_CODE> GetList(long idGoods)
        {
            // This passes the same true flag that List(string, EMode) uses.
            return dalc.List(String.Format("ID_GOODS = {0}", idGoods), true);
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList<BAR_CODE> List(string filter, bool pIsTrue)
        {
           return dalc.List(filter, pIsTrue);
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            IList<DomainObject> lst = new List<DomainObject>();
            
            // Each BAR_CODE is copied into a DomainObject list to match the interface signature.
            foreach (BAR_CODE g in dalc.List(pFilter, true))
            {
                lst.Add(g);
            }

            return lst;
        }


        /// <summary>
        /// Импортировать штриход товара
        /// </summary>
        public DataSet Import(String xmlData)
        {
          return BAR_CODE_DALC.Import(xmlData);
        }

        #endregion

        #region Load
        [OperationSecurityType(OperationSecurityTypes.read)]
        public DomainObject Load(long itemId)
        {
            BAR_CODE item = dalc.Load(itemId);
            return item;
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            return Load(itemId);
        }
        #endregion

        #region Find
        [OperationSecurityType(OperationSecurityTypes.read)]
        public BAR_CODE Find(long goodsId, string code)
        {
            // Quotes in the code are doubled so the value stays inside its quoted literal, and a
            // null code becomes empty. Example: goods 5 with code O'1 gives the filter ID_GOODS =
            // '5' AND CODE = 'O''1'. If several rows match, only the first is returned.
            ArrayList barCodes = List( String.Format(" ID_GOODS = '{0}' AND CODE = '{1}' ", goodsId, (code ?? string.Empty).Replace("'", "''")));
            if (barCodes != null && barCodes.Count > 0)
            {
                return (BAR_CODE)barCodes[0];
            }
            
            return null;
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public BAR_CODE Find(long goodsId)
        {
            // Returns the goods' first barcode in whatever order the DALC lists them, or null when
            // there are none.
            ArrayList barCodes = List(String.Format(" ID_GOODS = '{0}' ", goodsId));
            if (barCodes != null && barCodes.Count > 0)
            {
                return (BAR_CODE)barCodes[0];
            }

            return null;
        }

        #endregion

        #region Delete
        [OperationSecurityType(OperationSecurityTypes.remove)]
        public void Delete(long itemId)
        {
            dalc.Delete(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.remove)]
        public void Delete(long itemId, bool deleting)
        {
            // The flag goes unchanged to the DALC's two-argument Delete.
            dalc.Delete(itemId, deleting);
        }
        #endregion

        #region Save
        [OperationSecurityType(OperationSecurityTypes.write)]
        [Obsolete("Используйте метод ralraRex.Dictionary.Server.BAR_CODE2_BL.Save")]
        public Int64 Save(BAR_CODE item)
        {
            return dalc.Save(0, item);
        }

        [OperationSecurityType(OperationSecurityTypes.write)]
        [Obsolete("Используйте метод ralraRex.Dictionary.Server.BAR_CODE2_BL.Save")]
        public Int64 Save(DomainObject item, EMode pMode)
        {
            // An item that is not a BAR_CODE reaches Save as null through the as cast.
            return Save(item as BAR_CODE);
        }

        #endregion

        public override DALCBase mainDALC { get { return dalc; } }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public List<Tuple<Int64, String, String>> List(List<Int64> goodsIds, String barcodeType)
        {
            // The tuples come straight from the DALC for all requested goods ids and the given
            // barcode type.
            return dalc.List(goodsIds, barcodeType);
        }

        /// <summary>
        /// Возвращает список кодов товаров, с которыми связан указанный GTIN
        /// </summary>
        /// <param name="gtin">GTIN</param>
        /// <returns>Список, который содержит Item1 - идентификатор товара, Item2 - наименование GLN-кода, который содержит в себе GTIN. Если штрихкод не является GTIN, то вернется такой же код, как передан в качестве параметра</returns>
        [OperationSecurityType(OperationSecurityTypes.read)]
        public List<Tuple<Int64, String>> GetGoodsIdsByGtin(string gtin)
        {
            return dalc.GetGoodsIdsByGtin(gtin);
        }
    }
}
