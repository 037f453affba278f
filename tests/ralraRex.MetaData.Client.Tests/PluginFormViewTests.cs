using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class PluginFormViewTests
    {
        /// <summary>Answers every grid query from memory and remembers what it was asked.</summary>
        private class Source : ICustomDataSourceComponent
        {
            public readonly List<Tuple<string, Dictionary<string, object>>> Calls = new List<Tuple<string, Dictionary<string, object>>>();

            public DataTable LoadTable(string query, List<MetaFilter> metaFilters, EFilterKind context)
            {
                var values = metaFilters.SelectMany(f => f.ParamList).ToDictionary(p => p.Name, p => p.GetDbValue());
                Calls.Add(Tuple.Create(query, values));
                var table = new DataTable();
                table.Columns.Add("ID", typeof(long));
                table.Columns.Add("GUID", typeof(Guid));
                table.Columns.Add("NAME", typeof(string));
                for (int i = 1; i <= 3; i++)
                    table.Rows.Add(i * 10, Guid.NewGuid(), query + " " + i);
                return table;
            }
        }

        private static MetaGrid Grid(string code, EGridPosition position, string query, string parameter)
        {
            var grid = new MetaGrid { Mnemocode = code, Name = code, GridPosition = position, QueryCommon = query, RowId = "ID", RowGuid = "GUID", RowText = "NAME" };
            var filter = new MetaFilter { Name = "F" };
            filter.ParamList.Add(new MetaParameter { Name = parameter, Type = EDbType.Integer, Value = "0" });
            grid.MetaFilterList.Add(filter);
            grid.Columns.Add(new MetaGridColumn { FieldName = "NAME", Caption = "Наименование" });
            return grid;
        }

        [Fact]
        public void ListGridIsFilledFromItsQueryAndDetailsFollowTheCurrentRow()
        {
            var plugin = new MetaPlugin { Id = "p", Mnemocode = "INVOICE", Name = "Накладные" };
            plugin.MetaGrids.Add(Grid("MASTER", EGridPosition.Up, "LIST", "@ID_STORE"));
            plugin.MetaGrids.Add(Grid("ITEMS", EGridPosition.Down, "ITEMS", "@ID"));
            var source = new Source();
            using (var view = new PluginFormView(plugin))
            {
                view.Grid("MASTER").CustomDataSource = source;
                view.Grid("ITEMS").CustomDataSource = source;
                view.Grid(0).SetParameterValue("@ID_STORE", 5L);

                view.RefreshForm();
                GridController master = view.Grid(0);
                master.SelectRowById(20);

                Assert.Equal(3, master.GridView.RowCount);
                Assert.Equal(20, master.RowId());
                Assert.Equal("LIST 2", master.RowText());
                Assert.Equal(5L, source.Calls.First(c => c.Item1 == "LIST").Item2["@ID_STORE"]);
                Assert.Equal(20L, source.Calls.Last(c => c.Item1 == "ITEMS").Item2["@ID"]);
                Assert.Equal(3, view.Grid("ITEMS").DataSource.Rows.Count);
                Assert.Equal("ITEMS", view.TabDetail.TabPages[0].Text);
            }
        }
    }
}
