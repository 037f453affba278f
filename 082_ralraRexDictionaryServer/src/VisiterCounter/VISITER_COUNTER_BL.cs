/*
 * Reads and writes visitor counters and their item values through stored procedures. Reads and the
 * Guid-keyed delete build an EXEC string with the Guid quoted inside, run it through the shared
 * DataService_BL, and map the first result table with SqlLoader. Saves instead serialize objects
 * into an XmlDocument and pass its text as one NText parameter, on a connection opened from the
 * same service's connection string. No state is kept between calls beyond these two helpers, so
 * the methods need no particular call order.
 */
using System;
using System.Collections.Generic;
using ralraRex.Dictionary.BusinessObjects.VisiterCounter;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server.VisiterCounter
{
    public class VISITER_COUNTER_BL
    {

        /// <summary>
        /// Runs EXEC text and supplies the connection string reused by the XML-based saves.
        /// </summary>
        private DataService_BL dataService;
        /// <summary>
        /// Maps rows of a result table into VISITER_COUNTER objects; used by List and Load.
        /// </summary>
        private SqlLoader<VISITER_COUNTER> loader;

        public VISITER_COUNTER_BL()
        {
            this.dataService = new DataService_BL();
            this.loader = new SqlLoader<VISITER_COUNTER>();
        }

        public List<VISITER_COUNTER> List(Guid idContractorGlobal)
        {
            DataSet dataSet = this.dataService.Execute(String.Format("EXEC USP_VISITER_COUNTER_LIST '{0}'", idContractorGlobal));

            return this.loader.GetList(dataSet.Tables[0]);
        }

        public VISITER_COUNTER Load(Guid idVisiterCounter)
        {
            DataSet dataSet = this.dataService.Execute(String.Format("EXEC USP_VISITER_COUNTER_LOAD '{0}'", idVisiterCounter));

            List<VISITER_COUNTER> list = this.loader.GetList(dataSet.Tables[0]);

            // An empty result yields null rather than an exception; if several rows come back,
            // only the first is returned.
            if (list.Count > 0)
            {
                return list[0];
            }

            return null;
        }

        public void Delete(Guid idVisiterCounter)
        {
            this.dataService.Execute(String.Format("EXEC USP_VISITER_COUNTER_DEL '{0}'", idVisiterCounter));
        }

        /// <summary>
        /// Сохранить счетчик посетителей
        /// </summary>
        public void Save(VISITER_COUNTER counter)
        {
            XmlDocument document = new XmlDocument();
            // The counter's fields are written under a VC node inside an XML root node, and the
            // whole text goes to the procedure as @XML_DATA.
            XmlNode node = document.AddNode("XML");
            XmlNode nodeCounter = node.AddNode("VC");

            counter.ToXml(nodeCounter);

            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_VISITER_COUNTER_SAVE", conn);
                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = document.InnerXml;

                sqlCommand.ExecuteNonQuery();
            }
        }
        

        public void Delete(Int64 itemId, Boolean deleting)
        {
            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();

                SqlCommandEx command = new SqlCommandEx("USP_VISITER_COUNTER_DEL", conn);
                command.CommandType = CommandType.StoredProcedure;

                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Получить дату последнего открытого дня для счетчика.
        /// </summary>
        /// <returns>Дата последнего открытого дня.</returns>
        public DateTime GetLastOpenDayDate(Guid idVisiterCounterGlobal)
        {
            DataSet dataSet = this.dataService.Execute(String.Format("EXEC USP_GET_LAST_OPEN_DAY_DATE '{0}'", idVisiterCounterGlobal));

            // When no row comes back, DateTime.MinValue is returned, the same value
            // SaveCounterValues treats as an unset date.
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                return dataSet.Tables[0].Rows[0][0].GetDate();
            }

            return DateTime.MinValue;
        }


        public void SaveCounterValues(List<VISITER_COUNTER_ITEM> itemList, DateTime minDataStorageDate)
        {
            XmlDocument document = new XmlDocument();
            XmlNode node = document.AddNode("XML");
            XmlNode nodeItem;

            // Each item gets its own VCI node, so two items send one XML root holding two VCI
            // nodes; an empty list still sends the bare root.
            foreach (VISITER_COUNTER_ITEM item in itemList)
            {
                nodeItem = node.AddNode("VCI");
                item.ToXml(nodeItem);
            }

            using (SqlConnection conn = new SqlConnection(this.dataService.ConnectionString))
            {
                conn.Open();

                SqlCommand sqlCommand = new SqlCommand("USP_VISITER_COUNTER_ITEM_SAVE", conn);
                sqlCommand.CommandType = CommandType.StoredProcedure;

                sqlCommand.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = document.InnerXml;
                // DateTime.MinValue is sent as SQL NULL, so callers pass it to leave the storage
                // date unset; any other date is passed unchanged.
                sqlCommand.Parameters.Add("@MIN_DATA_STORAGE_DATE", SqlDbType.DateTime).Value = (minDataStorageDate == DateTime.MinValue) ? DBNull.Value : (object)minDataStorageDate;

                sqlCommand.ExecuteNonQuery();
            }
        }
    }
}
