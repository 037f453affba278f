using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Production.Tests
{
    /// <summary>
    /// The production list as the client builds it from a view with the filter component: the
    /// grid's filter named after the component gets the component's values (the XML of its
    /// period and filter fields) when the list loads.
    /// </summary>
    public class ProductionListFilterTests
    {
        private class Rows : ICustomDataSourceComponent
        {
            public List<MetaFilter> Filters;

            public DataTable LoadTable(string query, List<MetaFilter> metaFilters, EFilterKind context)
            {
                Filters = metaFilters;
                return new DataTable("PRODUCTION");
            }
        }

        [Fact]
        public void TheListLoadsWithTheFilterComponentsValues()
        {
            var filter = new MetaFilter { Mnemocode = "ProductionFilterComponent" };
            filter.ParamList.Add(new MetaParameter { Name = "@PRODUCTION_FILTER" });
            var grid = new MetaGrid { Mnemocode = "PRODUCTION", QueryCommon = "SELECT ID_PRODUCTION FROM PRODUCTION", RowId = "ID_PRODUCTION" };
            grid.MetaFilterList.Add(filter);
            var plugin = new MetaPlugin { Mnemocode = "PRODUCTION" };
            plugin.MetaGrids.Add(grid);
            plugin.Components.Add(new MetaComponent
            {
                Mnemocode = "ProductionFilterComponent",
                MetaNetType = new MetaNetType { AssemblyName = "ralraRex.Production", TypeName = "ralraRex.Production.Client.ProductionFilterComponent" }
            });

            using (var view = new PluginFormView(plugin))
            {
                var list = (GridController)view.Grid(0);
                var rows = new Rows();
                list.CustomDataSource = rows;
                list.RefreshData();

                string xml = (string)rows.Filters.Single(f => f.Mnemocode == "ProductionFilterComponent").ParamList[0].Value2;
                Assert.Contains("DATE_FROM", xml);
                Assert.Contains("DATE_TO", xml);
            }
        }
    }
}
