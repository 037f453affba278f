using System;
using System.Data;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Xml;
using ralraRex.ARMBusinessLogic;
using ralraRex.Dictionary.Client.CashRegister;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    /// <summary>
    /// Dictionary actions whose edit forms were missing: as the plug-in loader creates them, and
    /// the rules that decide when they are offered.
    /// </summary>
    public class DictionaryEditFormsTests
    {
        static IPluginGridAction Create(string type)
        {
            return (IPluginGridAction)Activator.CreateInstance(Type.GetType(type + ", ralraRex.Dictionary.Client", true));
        }

        static DataRow Row(params object[] columnsAndValues)
        {
            var table = new DataTable();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
                table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1] == DBNull.Value ? typeof(DateTime) : columnsAndValues[i + 1].GetType());
            var values = new object[columnsAndValues.Length / 2];
            for (int i = 0; i < values.Length; i++)
                values[i] = columnsAndValues[2 * i + 1];
            return table.Rows.Add(values);
        }

        /// <summary>
        /// Registered prices: adding is always offered; editing only a saved price that is not the
        /// unified register's (IsES = 1).
        /// </summary>
        [Fact]
        public void RegisterPriceEditNeedsOwnSavedPrice()
        {
            var add = Create("ralraRex.Dictionary.Client.Goods.RegisterPriceAdd");
            var edit = Create("ralraRex.Dictionary.Client.Goods.RegisterPriceEdit");
            var grid = new GridController();

            Assert.True(add.IsEnabled(null, null));
            Assert.True(edit.IsEnabled(grid, Row("ID_REGISTER_PRICE", 7L, "IsES", "0")));
            Assert.False(edit.IsEnabled(grid, Row("ID_REGISTER_PRICE", 7L, "IsES", "1")));
            Assert.False(edit.IsEnabled(grid, Row("ID_REGISTER_PRICE", 0L, "IsES", "0")));
            Assert.False(edit.IsEnabled(grid, null));
        }

        // A grid of a list whose catalog is catalogId (-1: a list that is only a filter).
        private class Grid : RealProxy
        {
            private readonly object pluginForm, metaGrid;
            private readonly long catalogId;

            public Grid(long catalogId, ralraRex.MetaData.Core.Enums.EGridPosition position)
                : base(typeof(IGridController))
            {
                this.catalogId = catalogId;
                metaGrid = new MetaGrid { GridPosition = position };
                pluginForm = new Form(this).GetTransparentProxy();
            }

            private class Form : RealProxy
            {
                private readonly Grid grid;
                public Form(Grid grid) : base(typeof(IPluginForm)) { this.grid = grid; }
                public override IMessage Invoke(IMessage msg)
                {
                    var call = (IMethodCallMessage)msg;
                    return new ReturnMessage(call.MethodName == "get_CatalogId" ? (object)grid.catalogId : null, null, 0, call.LogicalCallContext, call);
                }
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_PluginForm" ? pluginForm : call.MethodName == "get_MetaGrid" ? metaGrid : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// Supplier goods codes: nothing in a filter-only list; in the codes tab adding is free,
        /// editing needs a live code.
        /// </summary>
        [Fact]
        public void GoodsCodeEditNeedsLiveCodeAndARealList()
        {
            var add = Create("ralraRex.Dictionary.Client.GoodsCode.AddAction");
            var edit = Create("ralraRex.Dictionary.Client.GoodsCode.EditAction");
            var tab = (IGridController)new Grid(5, ralraRex.MetaData.Core.Enums.EGridPosition.SlaveTab).GetTransparentProxy();
            var filterOnly = (IGridController)new Grid(-1, ralraRex.MetaData.Core.Enums.EGridPosition.SlaveTab).GetTransparentProxy();

            Assert.True(add.IsEnabled(tab, null));
            Assert.False(add.IsEnabled(filterOnly, null));
            Assert.True(edit.IsEnabled(tab, Row("DATE_DELETED", DBNull.Value)));
            Assert.False(edit.IsEnabled(tab, Row("DATE_DELETED", new DateTime(2024, 3, 1))));
            Assert.False(edit.IsEnabled(tab, null));
        }

        /// <summary>
        /// The register's discount printing settings give back what they were read from; an unknown
        /// discount type leaves the first one.
        /// </summary>
        [Fact]
        public void PrintDiscountSettingsRoundTrip()
        {
            Func<string, XmlDocument> read = inner =>
            {
                var wrapper = new XmlDocument();
                wrapper.LoadXml("<Setting>" + inner + "</Setting>");
                var result = new XmlDocument();
                result.LoadXml(new CashRegisterPrintDiscountSettings(wrapper.DocumentElement).Value);
                return result;
            };

            var doc = read("<Value><PrintTypeOfDiscount>Summ</PrintTypeOfDiscount><PrintSummDiscount>True</PrintSummDiscount></Value>");
            Assert.Equal(ArmDisplayDiscountInKkmChequeItem.Summ.ToString(), doc.SelectSingleNode("Value/PrintTypeOfDiscount").InnerText);
            Assert.Equal("True", doc.SelectSingleNode("Value/PrintSummDiscount").InnerText);
            Assert.Equal("False", doc.SelectSingleNode("Value/PrintPriceForItemWithoutDiscount").InnerText);

            doc = read("<Value><PrintTypeOfDiscount>Unknown</PrintTypeOfDiscount></Value>");
            Assert.Equal(ArmDisplayDiscountInKkmChequeItem.None.ToString(), doc.SelectSingleNode("Value/PrintTypeOfDiscount").InnerText);
        }

        /// <summary>
        /// A working day loaded again with an empty start time (a day off) takes that record's day
        /// and gives no working hours, not the hours loaded before.
        /// </summary>
        [Fact]
        public void WorkingDayWithoutStartTimeIsADayOff()
        {
            var control = new ralraRex.Dictionary.Client.Controls.WorkingDay();
            control.Init(new ralraRex.Dictionary.BusinessObjects.WorkingHours { DayOfWeek = 3, WorkTimeFrom = "9:00", WorkTimeTo = "18:00" });
            control.Init(new ralraRex.Dictionary.BusinessObjects.WorkingHours { DayOfWeek = 4, WorkTimeFrom = "" });
            ralraRex.Dictionary.BusinessObjects.WorkingHours day;
            bool error;
            control.Value(out day, out error);

            Assert.Equal(4, control.DayOfWeek);
            Assert.Null(day);
        }
    }
}
