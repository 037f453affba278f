/*
 * One period of a goods item in a request calculation. It holds the interval id, the subtotal
 * quantity, supplier, retail and profit sums, the sales speed, and a list of dated need points.
 * Values are loaded from a DataRow, from two SqlDataReader variants or from XML, and ToXml writes
 * them under a calculation item id. AddGraph accumulates need points into GRAPH by date. Clone
 * makes a shallow copy that shares the same GRAPH list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using System.Xml;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class PERIODS : ICloneable
    {
        private int id_period;
        private Guid id_goods;
        /// <summary>
        /// Starts as an empty list, so AddGraph can call Find right away unless the GRAPH setter
        /// replaces the list.
        /// </summary>
        private List<NEED_GOODS_GRAPH> graph = new List<NEED_GOODS_GRAPH>();
        private decimal qty_sub;
        private decimal supplier_sum;
        private decimal retail_sum;
        private decimal profit_sum;
        private int id_interval;
        /// <summary>
        /// Kept apart from id_interval: none of the loaders here set this object, so it stays a
        /// default INTERVAL until a caller assigns one. REQUEST_CALCULATION.GroupPeriods compares
        /// it by reference.
        /// </summary>
        private INTERVAL interval = new INTERVAL();
        private decimal sales_speed;

        public int ID_INTERVAL
        {
            get { return id_interval; }
            set { id_interval = value; }
        }

        public decimal SALES_SPEED
        {
            get { return sales_speed; }
            set { sales_speed = value; }
        }

        public INTERVAL INTERVAL
        {
            get { return interval; }
            set { interval = value; }
        }
        public List<NEED_GOODS_GRAPH> GRAPH
        {
            get { return graph; }
            set { graph = value; }
        }
        public decimal QTY_SUB
        {
            get { return qty_sub; }
            set { qty_sub = value; }
        }
        public decimal SUPPLIER_SUM
        {
            get { return supplier_sum; }
            set { supplier_sum = value; }
        }
        public decimal RETAIL_SUM
        {
            get { return retail_sum; }
            set { retail_sum = value; }
        }
        public decimal PROFIT_SUM
        {
            get { return profit_sum; }
            set { profit_sum = value; }
        }
        public int ID_PERIOD
        {
            get { return this.id_period; }
            set { this.id_period = value; }
        }
        public Guid ID_GOODS
        {
            get { return this.id_goods; }
            set { this.id_goods = value; }
        }

        /// <summary>
        /// Reads eight columns including SALES_SPEED. It does not touch GRAPH or INTERVAL.
        /// </summary>
        public void FromDataRow( DataRow dr )
        {
            this.id_period = (int)Utils.GetInt( dr, "ID_PERIOD" );
            this.id_goods = Utils.GetGuid( dr, "ID_GOODS" );
            this.id_interval = (int)Utils.GetInt(dr, "ID_INTERVAL");
            this.qty_sub = Utils.GetDecimal(dr, "QTY_SUB");
            this.supplier_sum = Utils.GetDecimal(dr, "SUPPLIER_SUM");
            this.retail_sum = Utils.GetDecimal(dr, "RETAIL_SUM");
            this.profit_sum = Utils.GetDecimal(dr, "PROFIT_SUM");
            this.sales_speed = ralraRex.MetaData.Core.Utils.GetDecimal(dr, "SALES_SPEED");
        }
        
        /// <summary>
        /// Does not read SALES_SPEED, so that field keeps its previous value. FromDataReaderLoad
        /// reads the same columns plus SALES_SPEED.
        /// </summary>
        public void FromDataReader( SqlDataReader reader )
        {
            this.id_period = (int)Utils.GetInt( reader["ID_PERIOD"] );
            this.id_goods = Utils.GetGuid( reader["ID_GOODS"] );
            this.qty_sub = Utils.GetDecimal( reader["QTY_SUB"] );
            this.supplier_sum = Utils.GetDecimal( reader["SUPPLIER_SUM"] );
            this.retail_sum = Utils.GetDecimal( reader["RETAIL_SUM"] );
            this.profit_sum = Utils.GetDecimal( reader["PROFIT_SUM"] );
            this.id_interval = (int)Utils.GetInt(reader["ID_INTERVAL"]);
        }

        public void FromDataReaderLoad( SqlDataReader reader )
        {
            this.id_period = (int)Utils.GetInt(reader["ID_PERIOD"]);
            this.id_goods = Utils.GetGuid(reader["ID_GOODS"]);
            this.id_interval = (int)Utils.GetInt(reader["ID_INTERVAL"]);
            this.qty_sub = Utils.GetDecimal( reader["QTY_SUB"] );
            this.supplier_sum = Utils.GetDecimal( reader["SUPPLIER_SUM"] );
            this.retail_sum = Utils.GetDecimal( reader["RETAIL_SUM"] );
            this.profit_sum = Utils.GetDecimal( reader["PROFIT_SUM"] );
            this.sales_speed = Utils.GetDecimal(reader["SALES_SPEED"]);
        }        

        #region ICloneable Members

        /// <summary>
        /// Reads only ID_PERIOD, ID_GOODS and ID_INTERVAL out of the nodes ToXml writes. The sums,
        /// sales speed, GRAPH and INTERVAL keep whatever values they already had.
        /// </summary>
        public void FromXml( XmlNode node )
        {
            this.id_period = (int)Utils.GetInt( node, "ID_PERIOD" );
            this.id_goods = Utils.GetGuid( node, "ID_GOODS" );
            this.id_interval = (int)Utils.GetInt( node, "ID_INTERVAL" );
        }

        /// <summary>
        /// Writes the scalar values only; GRAPH points are written through NEED_GOODS_GRAPH.ToXml.
        /// Both int ids are passed to AddNode as longs.
        /// </summary>
        public void ToXml( XmlNode node, Guid id_request_calculation_item )
        {
            Utils.AddNode( node, "ID_REQUEST_CALCULATION_ITEM", id_request_calculation_item );
            Utils.AddNode( node, "ID_PERIOD", (long)this.id_period );
            Utils.AddNode( node, "ID_GOODS", this.id_goods );
            Utils.AddNode( node, "ID_INTERVAL", (long)this.id_interval );
            Utils.AddNode( node, "QTY_SUB", this.qty_sub );
            Utils.AddNode( node, "SUPPLIER_SUM", this.supplier_sum );
            Utils.AddNode( node, "RETAIL_SUM", this.retail_sum );
            Utils.AddNode( node, "PROFIT_SUM", this.profit_sum );
            Utils.AddNode( node, "SALES_SPEED", this.sales_speed );

        }

        #endregion

        /// <summary>
        /// If GRAPH already holds a point with the same DATE, gr's QTY and REMAIN are added into
        /// that point in place and gr itself is not stored. Otherwise gr is appended with its own
        /// values. Example: with one point dated D and QTY 2, adding another D point with QTY 3
        /// leaves a single D point with QTY 5, while a point with a new date is added as its own
        /// entry.
        /// </summary>
        public void AddGraph(NEED_GOODS_GRAPH gr)
        {
            // The match uses exact DateTime equality, so two points that differ only in time of
            // day stay separate.
            NEED_GOODS_GRAPH p = this.GRAPH.Find(delegate(NEED_GOODS_GRAPH _p) { return _p.DATE == gr.DATE; });
            if (p == null)
            {
                p = new NEED_GOODS_GRAPH();
                this.GRAPH.Add(gr);
            }
            p.QTY += gr.QTY;
            p.REMAIN += gr.REMAIN;
        }

        /// <summary>
        /// ID_GOODS is not copied and stays Guid.Empty, and INTERVAL is a new default object from
        /// the field initializer. GRAPH is the same list instance, so an AddGraph on either copy
        /// changes both.
        /// </summary>
        public object Clone()
        {
            PERIODS new_p = new PERIODS()
            {
                ID_PERIOD = ID_PERIOD,
                QTY_SUB = QTY_SUB,
                SUPPLIER_SUM = SUPPLIER_SUM,
                RETAIL_SUM = RETAIL_SUM,
                PROFIT_SUM = PROFIT_SUM,
                ID_INTERVAL = ID_INTERVAL,
                GRAPH = GRAPH,
                SALES_SPEED = SALES_SPEED
            };

            return new_p;
        }
    }
}
