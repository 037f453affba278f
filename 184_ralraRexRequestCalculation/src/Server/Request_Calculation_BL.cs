/*
 * Saves, loads, recalculates and deletes request calculations through SQL Server stored
 * procedures. Save and both CalcNeeds entry points run their work inside a ProgressDialog, whose
 * DoWork handler receives the caller's arguments packed in an object array. Save turns the request
 * into XML, writes it, then sends graph rows in batches of 100, all in one transaction. Load reads
 * five result sets in a fixed order and links them by ID, while OnCalcNeeds merges freshly
 * calculated items into an existing request and SumValues then rolls detail figures up into group
 * rows. The allRecalc field is state shared between the public entry points and OnCalcNeeds, so it
 * must be set before the dialog runs.
 */
using System;
using System.Collections.Generic;
using ralraRex.Request.Calculation.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Xml;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Request.Calculation.Client;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Request.Calculation.Server
{
    public class REQUEST_CALCULATION_BL
    {
        /// <summary>
        /// Gives the connection string for every direct SqlConnection in this class and runs the
        /// plain-text EXEC commands in GetByIdContractor and Delete.
        /// </summary>
        private DataService_BL bl;

        public REQUEST_CALCULATION_BL()
        {
            bl = new DataService_BL();
        }

        /// <summary>
        /// Runs OnSave on the progress dialog and returns false when the dialog reports an error.
        /// Because OnSave rethrows after rolling back, a database failure ends here as false rather
        /// than as an exception.
        /// </summary>
        public bool Save(REQUEST_CALCULATION request)
        {
            ProgressDialog pr = new ProgressDialog();
            pr.DoWork += new DoWorkEventHandler(OnSave);
            // The object array is the only way the request reaches OnSave, which reads it back
            // from e.Argument at index 0, so the order of entries must match.
            pr.Init("Подождите. Идет сохранение потребности...", true, new object[] {request});
            pr.ShowDialog();
            if (pr.Error != null) return false;
            return true;
        }

        /// <summary>
        /// Builds the whole request as one XML document: first the header, then each distinct
        /// interval once, then items with their nested periods. It then saves that document and the
        /// graphs in one transaction, so a failure in either stored procedure leaves nothing
        /// written.
        /// </summary>
        private void OnSave(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = (BackgroundWorker) sender;
            REQUEST_CALCULATION request = (REQUEST_CALCULATION)((object[]) e.Argument)[0];
            XmlDocument doc = new XmlDocument();
            XmlNode nodeItems = doc.AddNode("XML");
            request.ToXml(nodeItems);
            // Periods of different items may share an interval. An interval is skipped when an
            // equal start date, end date and ID are already in the list, so each INTERVALS node
            // appears once.
            List<INTERVAL> ints = new List<INTERVAL>();
            foreach (REQUEST_CALCULATION_ITEM item in request.ITEMS)
            {
                foreach (PERIODS period in item.PERIODS)
                {
                    if (ints.Exists(_int => _int.DATE_FROM == period.INTERVAL.DATE_FROM && _int.DATE_TO == period.INTERVAL.DATE_TO && _int.ID_INTERVAL == period.INTERVAL.ID_INTERVAL)) continue;
                    ints.Add(period.INTERVAL);
                }
            }

            foreach (INTERVAL interval in ints)
            {
                XmlNode nodeInterval = nodeItems.AddNode("INTERVALS");
                interval.ToXml(nodeInterval, request.ID_REQUEST_CALCULATION);
            }

            foreach (REQUEST_CALCULATION_ITEM item in request.ITEMS)
            {
                XmlNode nodeItem = nodeItems.AddNode("ITEM");
                // The item takes the request's ID before serialization, and each period takes its
                // item's goods ID, so the child nodes carry the keys that tie them to their
                // parents.
                item.ID_REQUEST_CALCULATION = request.ID_REQUEST_CALCULATION;
                item.ToXml(nodeItem);

                foreach (PERIODS period in item.PERIODS)
                {
                    XmlNode nodePeriod = nodeItem.AddNode("PERIOD");
                    period.ID_GOODS = item.ID_GOODS;
                    period.ToXml(nodePeriod, item.ID_REQUEST_CALCULATION_ITEM);
                }
            }

            // ConnectTimeout is in seconds, so opening the connection may wait up to five minutes.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(bl.ConnectionString)
                                                     {ConnectTimeout = 300};
            using (SqlConnection connect = new SqlConnection(builder.ConnectionString))
            {
                connect.Open();

                using (SqlTransaction transaction = connect.BeginTransaction())
                {
                    try
                    {
                        using (SqlCommandEx spSave = new SqlCommandEx("USP_REQUEST_CALCULATION_SAVE", connect))
                        {
                            // Each SqlCommand must be enlisted in the open transaction explicitly;
                            // ADO.NET refuses to run a command on a connection with a pending
                            // transaction unless the command is bound to it.
                            spSave.SqlCommand.Transaction = transaction;
                            spSave.CommandType = CommandType.StoredProcedure;
                            spSave.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                            spSave.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value =
                                request.ID_REQUEST_CALCULATION;
                            spSave.ExecuteNonQuery();
                        }
                        using (
                            SqlCommandEx spSaveGraphs = new SqlCommandEx("USP_REQUEST_CALCULATION_SAVE_GRAPHS", connect))
                        {
                            spSaveGraphs.SqlCommand.Transaction = transaction;
                            spSaveGraphs.CommandType = CommandType.StoredProcedure;
                            // The parameter is created with no value because SaveGraphs fills it
                            // anew for each batch, and the command is prepared once and reused for
                            // every batch.
                            spSaveGraphs.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText));
                            spSaveGraphs.SqlCommand.Prepare();

                            XmlDocument docGraph = new XmlDocument();
                            XmlNode nodeItemGraph = docGraph.AddNode("XML");

                            // i and curCount both grow by one per graph. i decides when a batch is
                            // full, and curCount drives the progress percentage against the total
                            // found by the first counting pass.
                            int i = 0;
                            const int PORTION_SIZE = 100;
                            
                            int count = 0;
                            int curCount = 0;
                            // This first pass only counts graphs, so that ReportProgress can give
                            // a percentage of the total during the second pass.
                            foreach (REQUEST_CALCULATION_ITEM item in request.ITEMS)
                            {
                                foreach (PERIODS period in item.PERIODS)
                                {
                                    foreach (NEED_GOODS_GRAPH graph in period.GRAPH)
                                    {
                                        count++;
                                    }
                                }    
                            }
                            
                            foreach (REQUEST_CALCULATION_ITEM item in request.ITEMS)
                            {
                                foreach (PERIODS period in item.PERIODS)
                                {
                                    foreach (NEED_GOODS_GRAPH graph in period.GRAPH)
                                    {
                                        curCount++;
                                        i++;
                                        XmlNode nodeGraph = nodeItemGraph.AddNode("GRAPH");
                                        // The period takes the graph's period ID before
                                        // serialization.
                                        period.ID_PERIOD = graph.ID_PERIOD;
                                        graph.ToXml(nodeGraph, item.ID_REQUEST_CALCULATION_ITEM, item.ID_GOODS);

                                        // With 250 graphs, batches are sent after the 100th and
                                        // the 200th graph. RemoveAll empties the root node while
                                        // keeping it, so the next batch starts with the same XML
                                        // root, and the last 50 go out after the loop.
                                        if (i%PORTION_SIZE == 0)
                                        {
                                            SaveGraphs(docGraph, spSaveGraphs.SqlCommand);
                                            nodeItemGraph.RemoveAll();
                                            bw.ReportProgress(ProgressDialog.GetPercent(curCount, count));
                                        }
                                    }
                                }
                            }

                            // Sends any leftover graphs that did not fill a whole batch; when the
                            // total is an exact multiple of 100 the node is already empty and
                            // nothing more is sent.
                            if (nodeItemGraph.ChildNodes.Count > 0)
                            {
                                SaveGraphs(docGraph, spSaveGraphs.SqlCommand);
                            }
                            bw.ReportProgress(ProgressDialog.GetPercent(count, count));
                        }
                        // Commits only after the header save and every graph batch have succeeded.
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // A failure inside Rollback is swallowed so that the bare throw below
                            // rethrows the original exception, not the rollback error.
                            transaction.Rollback();
                        }
                        catch (Exception)
                        {
                        }
                        throw;
                    }
                }
            }
        }

        private void SaveGraphs(XmlDocument gDoc, SqlCommand comm)
        {
            comm.Parameters["@XMLDATA"].Value = gDoc.InnerXml;
            comm.ExecuteNonQuery();
        }

        /// <summary>
        /// Rebuilds a request from five result sets in this order: request header, intervals,
        /// items, periods and graphs. It returns a new, empty REQUEST_CALCULATION even when the
        /// procedure returns no rows.
        /// </summary>
        public REQUEST_CALCULATION Load(Guid id_request)
        {
            REQUEST_CALCULATION request = null;
            using (SqlConnection connect = new SqlConnection(bl.ConnectionString))
            {
                using (SqlCommandEx spLoad = new SqlCommandEx("USP_REQUEST_CALCULATION_LOAD", connect))
                {
                    object value = DBNull.Value;
                    // Guid.Empty is sent as NULL. GetByIdContractor returns Guid.Empty when
                    // nothing is found, so its result can be passed straight to Load.
                    if (id_request != Guid.Empty)
                    {
                        value = id_request;
                    }

                    spLoad.CommandType = CommandType.StoredProcedure;
                    spLoad.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = value;
                    connect.Open();
                    SqlDataReader reader = spLoad.SqlCommand.ExecuteReader();
                    request = new REQUEST_CALCULATION();
                    // Each header row is read into the same object, so with several rows the last
                    // one wins.
                    while (reader.Read())
                    {
                        request.FromDataReader(reader);
                        request.ClearInfo();
                        List<REQUEST_CALCULATION_ITEM> itemList;
                        request.GetInternalLists(out itemList);
                    }

                    List<INTERVAL> intervals = new List<INTERVAL>();
                    // The bounds start inverted so the first interval read replaces both. If no
                    // interval is read they stay at the extreme values when COUNT_DAYS is
                    // computed.
                    DateTime minDate = DateTime.MaxValue;
                    DateTime maxDate = DateTime.MinValue;
                    BORDER_GRAPHICS boundaries = new BORDER_GRAPHICS();
                    boundaries.MAX_DATE = maxDate;
                    boundaries.MIN_DATE = minDate;
                    if (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            INTERVAL interval = new INTERVAL();
                            interval.FromDataReader(reader);
                            minDate = minDate > interval.DATE_FROM ? interval.DATE_FROM : minDate;
                            maxDate = maxDate < interval.DATE_TO ? interval.DATE_TO : maxDate;

                            intervals.Add(interval);
                        }
                        boundaries.MAX_DATE = maxDate;
                        boundaries.MIN_DATE = minDate;
                    }
                    // The day count includes both ends. For example, one interval from the 1st to
                    // the 10th of a month and one from the 5th to the 20th give a minimum on the
                    // 1st and a maximum on the 20th, so 19 + 1 = 20 days.
                    boundaries.COUNT_DAYS = boundaries.MAX_DATE.Subtract(boundaries.MIN_DATE).Days + 1;
                    // The items are indexed twice: periods find their item by goods ID and graphs
                    // by item ID. Dictionary.Add throws on a repeated key, so the item result set
                    // must hold each item ID and each goods ID only once.
                    var index = new Dictionary<Guid, REQUEST_CALCULATION_ITEM>();
                    var indexGoods = new Dictionary<Guid, REQUEST_CALCULATION_ITEM>();
                    if (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            REQUEST_CALCULATION_ITEM item = new REQUEST_CALCULATION_ITEM();
                            item.FromDataReaderLoad(reader);
                            // Profit is derived here as retail minus supplier sum, and each item
                            // copies the date bounds worked out from the intervals above.
                            item.PROFIT_SUM = item.RETAIL_SUM - item.SUPPLIER_SUM;
                            item.MAX_DATE= boundaries.MAX_DATE;
                            item.MIN_DATE = boundaries.MIN_DATE;
                            item.COUNT_DAYS = boundaries.COUNT_DAYS;
                            index.Add(item.ID_REQUEST_CALCULATION_ITEM, item);
                            indexGoods.Add(item.ID_GOODS, item);
                            request.ITEMS.Add(item);
                        }
                    }

                    List<PERIODS> periods = new List<PERIODS>();
                    if (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            PERIODS per = new PERIODS();
                            per.FromDataReaderLoad(reader);
                            // Find returns null when no loaded interval has this ID, so such a
                            // period keeps a null INTERVAL.
                            per.INTERVAL = intervals.Find(i => i.ID_INTERVAL == per.ID_INTERVAL);
                            periods.Add(per);
                            // The indexer throws KeyNotFoundException when a period's goods has no
                            // item row, and a period whose ID the item already holds is not added
                            // again.
                            REQUEST_CALCULATION_ITEM item = indexGoods[per.ID_GOODS];
                            if (!item.PERIODS.Exists(p => p.ID_PERIOD == per.ID_PERIOD))
                            {
                                item.PERIODS.Add(per);
                            }
                        }
                    }

                    if (reader.NextResult())
                    {
                        while (reader.Read())
                        {
                            NEED_GOODS_GRAPH ngg = new NEED_GOODS_GRAPH();
                            Guid id;
                            // The reader fills the graph and hands back the owning item's ID
                            // through the out parameter; the graph is then attached to each period
                            // of that item whose ID_PERIOD matches.
                            ngg.FromDataReader(reader, out id);
                            REQUEST_CALCULATION_ITEM item = index[id];
                            foreach (PERIODS p in item.PERIODS)
                            {
                                if (ngg.ID_PERIOD == p.ID_PERIOD)
                                {
                                    p.GRAPH.Add(ngg);
                                }
                            }
                        }
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Wraps a single parameter's XML under an XML root, and returns null for a null parameter
        /// rather than an empty document.
        /// </summary>
        private XmlDocument MakeStoreXml(IRequestParam param)
        {
            if (param == null) return null;

            XmlDocument doc = new XmlDocument();
            param.ToXml(doc.AddNode("XML"));
            return doc;
        }

        /// <summary>
        /// Chooses which branch OnCalcNeeds takes: true reads a full recalculation from four
        /// arguments, false reads a per-goods one that also expects the item list at index 4.
        /// CalcNeeds sets it to true and CalcNeeds4Goods sets it to false before their dialogs run.
        /// </summary>
        private bool allRecalc = true;

        /// <summary>
        /// Full recalculation: sets allRecalc before the dialog starts so OnCalcNeeds takes the
        /// full branch. The argument array order (request, parameters, contractor, date) must match
        /// the indexes OnCalcNeeds reads.
        /// </summary>
        public void CalcNeeds(REQUEST_CALCULATION request, RequestCalculationParams parameters, long id_contractor, DateTime date_to)
        {
            ProgressDialog pr = new ProgressDialog();
            allRecalc = true;
            pr.DoWork += new DoWorkEventHandler(OnCalcNeeds);
            pr.Init("Подождите. Идет загрузка данных о продажах...", false, new object[] {request, parameters, id_contractor, date_to});
            pr.ShowDialog();
        }

        /// <summary>
        /// Calls USP_REQUEST_CALCULATION_CALC_NEEDS and reads six result sets in order: intervals,
        /// graphs, periods, items, date bounds and a single flag. Periods get their interval and
        /// graphs by ID, items get their periods by goods ID and are merged into the request, and
        /// SumValues finally refreshes the totals.
        /// </summary>
        private void OnCalcNeeds(object sender, DoWorkEventArgs e)
        {
            RequestCalculationParams param = new RequestCalculationParams();
            long id_contractor = 0;
            DateTime date_to = DateTime.Now;
            REQUEST_CALCULATION param_calc_request = new REQUEST_CALCULATION();
            GoodsParam goods = new GoodsParam();
            GlobalGoodsParam globgoods = new GlobalGoodsParam();
            if (allRecalc)
            {
                param_calc_request = (REQUEST_CALCULATION) ((object[])  e.Argument)[0];
                // In the full branch the request is cleared with ClearInfo before new items are
                // merged in.
                param_calc_request.ClearInfo();
                param = (RequestCalculationParams) ((object[]) e.Argument)[1];
				id_contractor = (long) ((object[]) e.Argument)[2];
                date_to = (DateTime) ((object[]) e.Argument)[3];                
            }
            else
            {
                REQUEST_CALCULATION _request = (REQUEST_CALCULATION)((object[])e.Argument)[0];
                param = (RequestCalculationParams) ((object[]) e.Argument)[1];
                id_contractor = (long) ((object[]) e.Argument)[2];
                date_to = (DateTime) ((object[]) e.Argument)[3];
                List<REQUEST_CALCULATION_ITEM> items = (List<REQUEST_CALCULATION_ITEM>) ((object[]) e.Argument)[4];
                param_calc_request = _request;
                // In the per-goods branch the chosen items' goods IDs go into a GlobalGoodsParam.
                // It is added to the parameter list so MakeDbXml includes it, and the period
                // filter below uses the same list.
                globgoods.Goods = new List<Guid>();
                foreach (REQUEST_CALCULATION_ITEM item in items)
                {
                    globgoods.Goods.Add(item.ID_GOODS);
                }
                param.Parameters.Add(globgoods);
            }
            {
                Dictionary<REQUEST_CALCULATION_ITEM, REQUEST_CALCULATION_ITEM> dictItems = new Dictionary<REQUEST_CALCULATION_ITEM, REQUEST_CALCULATION_ITEM>();
                {
                    List<PERIODS> newPeriods = new List<PERIODS>();
                    {
                        List<NEED_GOODS_GRAPH> newGraphs = new List<NEED_GOODS_GRAPH>();
                        {
                            List<INTERVAL> intervals = new List<INTERVAL>();
                            {
                                XmlDocument doc = param.MakeDbXml();
                                if (globgoods.Goods != null)
                                {
                                    // The temporary goods parameter is removed right after the XML
                                    // is built, so the caller's parameter list is back to its
                                    // earlier contents.
                                    param.Parameters.Remove(globgoods);
                                }
                                using (SqlConnection connect = new SqlConnection(bl.ConnectionString))
                                {
                                    {
                                        SqlCommand comm = new SqlCommand("USP_REQUEST_CALCULATION_CALC_NEEDS", connect);
                                        {
                                            // A CommandTimeout of 0 means ADO.NET waits for the
                                            // procedure with no time limit.
                                            comm.CommandTimeout = 0;
                                            comm.CommandType = CommandType.StoredProcedure;
                                            comm.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value =
                                                doc.InnerXml;
                                            comm.Parameters.Add(new SqlParameter("@ID_CONTRACTOR", SqlDbType.BigInt)).Value = id_contractor;
                                        }
                                        connect.Open();
                                        SqlDataReader reader = comm.ExecuteReader();
                                        {
                                            while (reader.Read())
                                            {
                                                INTERVAL interval = new INTERVAL();
                                                {
                                                    interval.FromDataReader(reader);
                                                    intervals.Add(interval);
                                                }
                                            }
                                            if (reader.NextResult())
                                            {
                                                while (reader.Read())
                                                {
                                                    NEED_GOODS_GRAPH ngg = new NEED_GOODS_GRAPH();
                                                    {
                                                        ngg.FromDataReader(reader); 
                                                        newGraphs.Add(ngg);
                                                    }
                                                }
                                            }
                                            if (reader.NextResult())
                                            {
                                                while (reader.Read())
                                                {
                                                    PERIODS period = new PERIODS();
                                                    {
                                                        period.FromDataReader(reader);
                                                        // A non-empty goods list keeps only periods for the
                                                        // listed goods, and an empty list keeps them all. A
                                                        // period whose ID was already accepted is dropped,
                                                        // so each period ID is kept once.
                                                        if ((globgoods.Goods.Count > 0 && globgoods.Goods.Exists(g => g == period.ID_GOODS)) ||
                                                            globgoods.Goods.Count == 0)
                                                        {
                                                            period.INTERVAL = intervals.Find(_interval => _interval.ID_INTERVAL == period.ID_INTERVAL);
                                                            period.GRAPH = newGraphs.FindAll(_ngg => _ngg.ID_PERIOD == period.ID_PERIOD);
                                                            if (!newPeriods.Exists(_p => _p.ID_PERIOD == period.ID_PERIOD))
                                                            {
                                                                newPeriods.Add(period);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (reader.NextResult())
                                            {
                                                while (reader.Read())
                                                {
                                                    REQUEST_CALCULATION_ITEM item =
                                                        new REQUEST_CALCULATION_ITEM();
                                                    {
                                                        item.FromDataReader(reader);
                                                        // Items that end up with no period are skipped.
                                                        // AddItem merges the new item into the request and
                                                        // returns the matching item there; dictItems records
                                                        // each new-to-merged pair.
                                                        item.PERIODS = newPeriods.FindAll(_periods=>_periods.ID_GOODS == item.ID_GOODS);
                                                        if (item.PERIODS.Count == 0) continue;
                                                        REQUEST_CALCULATION_ITEM curItem = null;
                                                        param_calc_request.AddItem(item, out curItem);
                                                        dictItems.Add(item, curItem);
                                                    }
                                                }
                                            }
                                            if (reader.NextResult())
                                            {
                                                while (reader.Read())
                                                {
                                                    BORDER_GRAPHICS boundaries = new BORDER_GRAPHICS();
                                                    {
                                                        boundaries.FromDataReader(reader);
                                                        // Every bounds row overwrites the dates of all items
                                                        // in the request, including items that were already
                                                        // there before, so with several rows the last one
                                                        // wins.
                                                        foreach (REQUEST_CALCULATION_ITEM item in param_calc_request.ITEMS)
                                                        {
                                                            item.MIN_DATE = boundaries.MIN_DATE;
                                                            item.MAX_DATE = boundaries.MAX_DATE;
                                                            item.COUNT_DAYS = boundaries.COUNT_DAYS;
                                                        }
                                                    }
                                                }
                                            }
                                            if (reader.NextResult())
                                            {
                                                while (reader.Read())
                                                {
                                                    // Like the bounds, the flag is overwritten by each
                                                    // row, so the last row decides its value.
                                                    param_calc_request.IS_CYRANIA = MetaData.Core.Utils.GetBool(reader["CYRANIA"]);
                                                }
                                            }
                                            // Totals are recalculated only after all items are
                                            // merged, so groups also include items that were
                                            // already in the request.
                                            SumValues(param_calc_request);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Averages each detail item's period figures, then fills each group row from the items
        /// whose ID_GOODS_CLASSIFIER equals the group's ID_GOODS. Groups are reset first, so a
        /// group with no child items ends with zeroed figures.
        /// </summary>
        public void SumValues(REQUEST_CALCULATION request)
        {
            //суммируем значения по производителям/клиентам
            Dictionary<REQUEST_CALCULATION_ITEM, List<REQUEST_CALCULATION_ITEM>> groupDict = new Dictionary<REQUEST_CALCULATION_ITEM, List<REQUEST_CALCULATION_ITEM>>();
            var groupItems = request.ITEMS.FindAll(_item => _item.IS_GROUP);
            foreach (REQUEST_CALCULATION_ITEM rci in groupItems)
            {
                rci.MIN_QTY = 0;
                rci.REMAIN = 0;
                rci.LAST_PRICE = 0;
                rci.ON_THE_WAY = 0;
                
                rci.QTY_SUB = 0;
                rci.SUPPLIER_SUM = 0;
                rci.RETAIL_SUM = 0;
                rci.PROFIT_SUM = 0;
                
                // The figures are reset before this check, so a group listed twice is still zeroed
                // and keeps one child list.
                if (groupDict.ContainsKey(rci)) continue;
                var items = request.ITEMS.FindAll(_item => _item.ID_GOODS_CLASSIFIER == rci.ID_GOODS);
                groupDict.Add(rci, items);
            }
            //локальное суммирование
            var detailItems = request.ITEMS.FindAll(_item => !_item.IS_GROUP && _item.PERIODS.Count > 0);
            int PERIODS_COUNT = 0;
            foreach (REQUEST_CALCULATION_ITEM item in detailItems)
            {
                PERIODS_COUNT = item.PERIODS.Count;

                item.QTY_SUB = 0;
                item.SUPPLIER_SUM = 0;
                item.RETAIL_SUM = 0;
                item.PROFIT_SUM = 0;

                foreach (PERIODS period in item.PERIODS)
                {
                    item.QTY_SUB += period.QTY_SUB;
                    item.SUPPLIER_SUM += period.SUPPLIER_SUM;
                    item.RETAIL_SUM += period.RETAIL_SUM;
                    item.PROFIT_SUM += period.PROFIT_SUM;
                }

                // Totals become per-period averages; for example, three periods with QTY_SUB 10,
                // 20 and 30 sum to 60, and 60 / 3 gives 20.
                item.QTY_SUB = item.QTY_SUB / PERIODS_COUNT;
                item.SUPPLIER_SUM = item.SUPPLIER_SUM / PERIODS_COUNT;
                item.RETAIL_SUM = item.RETAIL_SUM / PERIODS_COUNT;
                item.PROFIT_SUM = item.PROFIT_SUM / PERIODS_COUNT;
            }

            //перезаполняем значения
            foreach (KeyValuePair<REQUEST_CALCULATION_ITEM, List<REQUEST_CALCULATION_ITEM>> pair in groupDict)
            {
                if (pair.Value.Count == 0) continue;
                string producer = pair.Value[0].PRODUCER_NAME;
                string supplier = pair.Value[0].SUPPLIER_NAME;
                DateTime date = DateTime.MinValue;
                // Starting at -1 lets the first child with a MIN_QTY of zero or more set the
                // value, so the group ends with the largest child MIN_QTY.
                decimal max = -1;
                foreach (REQUEST_CALCULATION_ITEM item in pair.Value)
                {
                    if (item.MIN_QTY > max)
                    {
                        max = item.MIN_QTY;
                        pair.Key.MIN_QTY = item.MIN_QTY;
                    }
                    pair.Key.REMAIN += item.REMAIN;
                    // LAST_PRICE comes from the child with the latest LAST_PRICE_DATE; when dates
                    // tie, the first child in list order is kept because the test is strictly
                    // greater.
                    if (item.LAST_PRICE_DATE > date)
                    {
                        date = item.LAST_PRICE_DATE;
                        pair.Key.LAST_PRICE = item.LAST_PRICE;
                    }
                    
                    pair.Key.QTY_SUB += item.QTY_SUB;
                    pair.Key.SUPPLIER_SUM += item.SUPPLIER_SUM;
                    pair.Key.RETAIL_SUM += item.RETAIL_SUM;
                    pair.Key.PROFIT_SUM += item.PROFIT_SUM;

                    pair.Key.ON_THE_WAY += item.ON_THE_WAY;

                    // A name survives only if every child shares it. Children named A, A and B
                    // leave an empty string, and once emptied it stays empty.
                    producer = item.PRODUCER_NAME != producer? String.Empty : producer;
                    supplier = item.SUPPLIER_NAME != supplier ? String.Empty : supplier;
                }
                pair.Key.PRODUCER_NAME = producer;
                pair.Key.SUPPLIER_NAME = supplier;
            }
        }

        /// <summary>
        /// Per-goods recalculation for the given items. It clears allRecalc so OnCalcNeeds reads
        /// the item list from the fifth argument, and it returns that same fifth entry of the
        /// dialog's Parameters cast to an item list, which OnCalcNeeds does not write to.
        /// </summary>
        public List<REQUEST_CALCULATION_ITEM> CalcNeeds4Goods(REQUEST_CALCULATION request, RequestCalculationParams parameters, long id_contractor, DateTime date_to, List<REQUEST_CALCULATION_ITEM> items)
        {
            ProgressDialog pr = new ProgressDialog();
            pr.Init("Подожите. Идет загрузка данных о продажах...", false,
                    new object[] {request, parameters, id_contractor, date_to, items});
            allRecalc = false;
            pr.DoWork += new DoWorkEventHandler(OnCalcNeeds);
            pr.ShowDialog();
            return (List<REQUEST_CALCULATION_ITEM>) ((object[])pr.Parameters)[4];
        }

        private void OnCalcNeeds4Goods(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Builds an EXEC statement with the contractor ID in its text and returns the Guid in the
        /// first column of the first row, or Guid.Empty when the procedure returns no rows.
        /// </summary>
        public Guid GetByIdContractor(long id_contractor)
        {
            var dataSet = bl.Execute(string.Format("EXEC USP_REQUEST_CALCULATION_GET_BY_CONTRACTOR {0}", id_contractor));
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                return (Guid)dataSet.Tables[0].Rows[0][0];    
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Runs each of the request's own parameters that implement ICalculatableParam, in list
        /// order. The message each one returns is overwritten by the next and not used.
        /// </summary>
        public void Calculate(REQUEST_CALCULATION request)
        {
            string message;
            foreach (IRequestParam param in request.RequestParams.Parameters)
            {
                if (param is ICalculatableParam) ((ICalculatableParam)param).Calculate(request, out message);
            }
        }

        /// <summary>
        /// Same as the overload above, but runs the parameters passed in rather than the request's
        /// own.
        /// </summary>
        public void Calculate(REQUEST_CALCULATION request, RequestCalculationParams parameters)
        {
            string message;
            foreach (IRequestParam param in parameters.Parameters)
            {
                if (param is ICalculatableParam) ((ICalculatableParam)param).Calculate(request, out message);
            }
        }

        /// <summary>
        /// The Guid is formatted by BlUtils.GuidToString and placed in the statement text passed to
        /// bl.Execute.
        /// </summary>
        public void Delete(Guid id_global)
        {
            bl.Execute(String.Format("USP_REQUEST_CALCULATION_DEL {0}", CommonEx.Base.BlUtils.BlUtils.GuidToString(id_global)));
        }
    }
}
