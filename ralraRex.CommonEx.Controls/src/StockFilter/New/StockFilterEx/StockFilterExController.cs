/*
 * Loads, copies and saves STOCK_FILTER_EX rows for the generic object editor. The editor uses
 * StockFilterExForm to edit them. Load finds the row by global code first and by numeric code
 * second, then fills a StockFilterEx and parses its FILTER_XML. Save upserts the row keyed by the
 * global code and reads the numeric code back, so a new object leaves Save with both codes set.
 * All SQL goes through the injected IDataService.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.StockFilter.New.StockFilterEx
{
    /// <summary>
    /// Расширенные фильтры остатков (таблица STOCK_FILTER_EX): загрузка фильтра строки
    /// справочника, его карточка и сохранение.
    /// </summary>
    public class StockFilterExController : BaseObjectController
    {
        /// <summary>
        /// Load reads these columns by name, so a column added here also has to be read in Load.
        /// </summary>
        private const string Columns = "ID_STOCK_FILTER_EX, ID_STOCK_FILTER_EX_GLOBAL, NAME, FILTER_XML";
        private readonly IDataService dataService;

        public StockFilterExController()
            : this(null, new DataService_BL())
        {
        }

        public StockFilterExController(IGridController gridController)
            : this(gridController, new DataService_BL())
        {
        }

        /// <summary>
        /// The shorter constructors pass a new DataService_BL. This overload lets callers supply a
        /// different data service.
        /// </summary>
        public StockFilterExController(IGridController gridController, IDataService dataService)
            : base(gridController)
        {
            this.dataService = dataService;
        }

        public override BaseForm EditForm
        {
            get { return new StockFilterExForm(); }
        }

        public override bool CanNavigate
        {
            // Navigation between rows is only offered when a grid controller was given.
            get { return GridController != null; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "STOCK_FILTER_EX"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return editObject is StockFilterEx;
        }

        /// <summary>
        /// Фильтр строки справочника (по глобальному коду, иначе по коду); для новой строки -
        /// пустой фильтр; null, если строки нет или фильтр не найден.
        /// </summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Add mode never touches the database and returns an empty filter with zero and
            // Guid.Empty codes.
            if (editMode == EEditMode.Add)
                return new StockFilterEx();
            if (dataRowItem == null)
                return null;
            DataSet ds;
            // The global code takes priority. The numeric code is used only when the Guid is
            // empty, and a row with neither code returns null.
            if (dataRowItem.Guid != Guid.Empty)
                ds = dataService.Execute("SELECT " + Columns + " FROM dbo.STOCK_FILTER_EX WHERE ID_STOCK_FILTER_EX_GLOBAL = @ID",
                    new List<MetaParameter> { Param("@ID", dataRowItem.Guid) });
            else if (dataRowItem.Id != 0)
                ds = dataService.Execute("SELECT " + Columns + " FROM dbo.STOCK_FILTER_EX WHERE ID_STOCK_FILTER_EX = @ID",
                    new List<MetaParameter> { Param("@ID", dataRowItem.Id) });
            else
                return null;
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow row = ds.Tables[0].Rows[0];
            StockFilterEx filter = new StockFilterEx();
            filter.ID_STOCK_FILTER_EX = row.GetLong("ID_STOCK_FILTER_EX");
            filter.ID_STOCK_FILTER_EX_GLOBAL = row.GetGuid("ID_STOCK_FILTER_EX_GLOBAL");
            filter.NAME = row.GetString("NAME");
            filter.FiltersFromXmlText(row.GetString("FILTER_XML"));
            // A copy keeps the name and conditions but clears both codes. Save then sees
            // Guid.Empty, creates a new Guid and inserts a new row instead of updating the source.
            if (editMode == EEditMode.Copy)
            {
                filter.ID_STOCK_FILTER_EX = 0;
                filter.ID_STOCK_FILTER_EX_GLOBAL = Guid.Empty;
            }
            return filter;
        }

        public override void Save(IBusinessObject item)
        {
            StockFilterEx filter = (StockFilterEx)item;
            // The Guid is assigned before the query because it is the upsert key. A new object is
            // given its global code here.
            if (filter.ID_STOCK_FILTER_EX_GLOBAL == Guid.Empty)
                filter.ID_STOCK_FILTER_EX_GLOBAL = Guid.NewGuid();
            // The batch updates the row when the Guid exists and inserts it otherwise, then
            // selects the numeric code. That code is assigned by the database on insert, which is
            // why it has to be read back.
            DataSet ds = dataService.Execute(@"IF EXISTS (SELECT 1 FROM dbo.STOCK_FILTER_EX WHERE ID_STOCK_FILTER_EX_GLOBAL = @ID)
    UPDATE dbo.STOCK_FILTER_EX SET NAME = @NAME, FILTER_XML = @FILTER_XML WHERE ID_STOCK_FILTER_EX_GLOBAL = @ID
ELSE
    INSERT INTO dbo.STOCK_FILTER_EX (ID_STOCK_FILTER_EX_GLOBAL, NAME, FILTER_XML) VALUES (@ID, @NAME, @FILTER_XML)
SELECT ID_STOCK_FILTER_EX FROM dbo.STOCK_FILTER_EX WHERE ID_STOCK_FILTER_EX_GLOBAL = @ID",
                new List<MetaParameter>
                {
                    Param("@ID", filter.ID_STOCK_FILTER_EX_GLOBAL),
                    Param("@NAME", filter.NAME ?? string.Empty),
                    Param("@FILTER_XML", filter.FiltersToXmlText())
                });
            // If no row comes back, ID_STOCK_FILTER_EX keeps its previous value.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                filter.ID_STOCK_FILTER_EX = ds.Tables[0].Rows[0].GetLong("ID_STOCK_FILTER_EX");
        }

        /// <summary>
        /// Every parameter is passed with EDbType.Object and its value in Value2, whether the value
        /// is a Guid, a string or a long.
        /// </summary>
        private static MetaParameter Param(string name, object value)
        {
            MetaParameter parameter = new MetaParameter();
            parameter.Name = name;
            parameter.Type = EDbType.Object;
            parameter.Value2 = value;
            return parameter;
        }
    }
}
