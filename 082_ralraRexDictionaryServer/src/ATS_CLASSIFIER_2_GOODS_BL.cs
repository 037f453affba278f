/*
 * Manages the link between an ATS classifier item and a goods item as a business-logic plugin.
 * Reads go through the ATS_CLASSIFIER_2_GOODS_DALC held in dalc, which mainDALC also returns, and
 * can filter by link id, classifier id or goods id. Save first loads every link of the same goods
 * and refuses a second link to the same classifier item. It then inserts when the link id is zero
 * and updates otherwise. Delete does not use the DALC: it wraps the id in an XML document and runs
 * a stored procedure over a connection built from DataService_BL's connection string. Import hands
 * raw XML to the DALC's static import.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using Utils = ralraRex.MetaData.Core.Utils;

#endregion Using
namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof(ATS_CLASSIFIER_2_GOODS_BL))]
    public class ATS_CLASSIFIER_2_GOODS_BL : BusinessLogicBase, IBusinessLogicMembers
    {
        /// <summary>
        /// mainDALC returns this same instance, so loads through mainDALC and saves through dalc
        /// use one data-access object.
        /// </summary>
        ATS_CLASSIFIER_2_GOODS_DALC dalc = new ATS_CLASSIFIER_2_GOODS_DALC();
        /// <summary>
        /// In the shown code this is used only to supply the connection string for Delete.
        /// </summary>
        private DataService_BL dataService;

        public override DALCBase mainDALC { get { return dalc; } }

        public ATS_CLASSIFIER_2_GOODS_BL()
        {
            this.dataService = new DataService_BL();
         }

        #region Реализация интерфейса IBusinessLogicMembers

        #region List
        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            IList<DomainObject> lst = new List<DomainObject>();

            foreach (ATS_CLASSIFIER_2_GOODS g in dalc.List(pFilter))
            {
                lst.Add(g);
            }

            return lst;
        }
        #endregion

        #region Load
        [OperationSecurityType(OperationSecurityTypes.read)]
        public ATS_CLASSIFIER_2_GOODS Load(long id)
        {
            // The filter is the link's own id, so at most one row is expected. Only the first
            // element is used, and a null or empty result yields null.
            IList objects = mainDALC.Load(new ParamSet("ID_ATS_CLASSIFIER_2_GOODS", id));
            if (objects == null || objects.Count == 0)
            {
                return null;
            }
            return (ATS_CLASSIFIER_2_GOODS)(objects[0]);
        }

        [OperationSecurityType(OperationSecurityTypes.read)]
        public DomainObject Load(long id, EMode pMode)
        {
            return Load(id);
        }
        #endregion

        #region LoadByClassifier
        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList LoadByClassifier(long idAtsClassifier)
        {
            return mainDALC.Load(new ParamSet("ID_ATS_CLASSIFIER", idAtsClassifier));
        }
        #endregion

        #region LoadByGoods

        [OperationSecurityType(OperationSecurityTypes.read)]
        public IList LoadByGoods(long idGoods)
        {
            return mainDALC.Load(new ParamSet("ID_GOODS", idGoods));
        }

        #endregion

        #region Save
        [OperationSecurityType(OperationSecurityTypes.write)]
        public long Save(ATS_CLASSIFIER_2_GOODS item)
        {
            // This is the duplicate check, and it runs before anything is written. Every link of
            // the same goods is scanned, and a row with a different link id but the same
            // classifier id throws. Example: goods 7 is already linked to classifier 3 as link 10.
            // Saving a new link (id 0) for goods 7 and classifier 3 throws. Re-saving link 10
            // itself passes because the ids match.
            foreach (var r in LoadByGoods(item.IdGoods))
            {
                // The exact type comparison skips any other object the DALC returns, including
                // subclasses.
                if (r.GetType() == typeof(ATS_CLASSIFIER_2_GOODS))
                {
                    ATS_CLASSIFIER_2_GOODS existing = (ATS_CLASSIFIER_2_GOODS)r;
                    if ( (existing.IdAtsClassifier2Goods != item.IdAtsClassifier2Goods) && (existing.IdAtsClassifier == item.IdAtsClassifier) )
                    {
                        throw new Exception(String.Format("Номенклатура [{0}] и элемент классификатора АТС [{1}] уже связаны! Сохранение невозможно.", item.GoodsName, item.AtsClassifierName));
                    }
                }
            }
            // Zero marks a link not yet stored. Insert returns the new id; an update echoes back
            // the existing id instead.
            if (item.IdAtsClassifier2Goods == 0)
            {
                return dalc.Save(item);
            }
            else
            {
                dalc.Update(item);
                return item.IdAtsClassifier2Goods;
            }
        }

        [OperationSecurityType(OperationSecurityTypes.write)]
        public long Save(DomainObject item, EMode pMode)
        {
            // Anything that is not an ATS_CLASSIFIER_2_GOODS reaches Save as null through the as
            // cast.
            return Save(item as ATS_CLASSIFIER_2_GOODS);
        }
        #endregion

        #region Delete

        [OperationSecurityType(OperationSecurityTypes.remove)]
        public void Delete(long itemId, bool deleting)
        {
            // The deleting flag is not used; both overloads end in the stored-procedure delete.
            Delete(itemId);
        }

        public override void Delete(long itemId)
        {
            // The id is nested under XML and ROW nodes, and the document's InnerXml becomes the
            // procedure's only argument.
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode rootNode = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode node = Utils.AddNode(rootNode, "ROW", null);
            Utils.AddNode(node, "ID_ATS_CLASSIFIER_2_GOODS", itemId);
            // The connection is opened for this call alone and disposed when the using block ends,
            // even if the procedure fails.
            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                connection.Open();
                using (SqlCommandEx storedProcedure = new SqlCommandEx("USP_ATS_CLASSIFIER_2_GOODS_DELETE", connection))
                {
                    storedProcedure.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDocument.InnerXml);
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    storedProcedure.ExecuteNonQuery();
                }
            }
        }

        #endregion

        #endregion

        public DataSet Import(String xmlData)
        {
            // This is a static call, so no state of this instance is involved.
            return ATS_CLASSIFIER_2_GOODS_DALC.Import(xmlData);
        }
    }
}
