using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    /// <summary>
    /// The dictionary jobs whose forms and server calls were missing, run through their own
    /// actions as the plug-in loader creates them. No database is configured here, so a job that
    /// needs one ends at its SqlClient connection: the stack shows the business logic it reached.
    /// </summary>
    public class DictionaryJobsTests
    {
        static IPluginGridAction Create(string type)
        {
            return (IPluginGridAction)Activator.CreateInstance(Type.GetType(type + ", ralraRex.Dictionary.Client", true));
        }

        static DataRow Row(params object[] columnsAndValues)
        {
            var table = new DataTable();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
                table.Columns.Add((string)columnsAndValues[i], columnsAndValues[i + 1].GetType());
            return table.Rows.Add(Enumerable.Range(0, columnsAndValues.Length / 2).Select(i => columnsAndValues[2 * i + 1]).ToArray());
        }

        // A list of the plug-in form: the focused row's id, the selected rows and the form's
        // components; it notes the calls made to it.
        private class Grid : RealProxy
        {
            public readonly List<string> Calls = new List<string>();
            public readonly List<DataRow> Selected = new List<DataRow>();
            public readonly List<IPluginComponent> Components = new List<IPluginComponent>();
            public long Id = 42;
            private readonly object pluginForm;

            public Grid() : base(typeof(IGridController))
            {
                pluginForm = new Form(this).GetTransparentProxy();
            }

            public IGridController Controller
            {
                get { return (IGridController)GetTransparentProxy(); }
            }

            private class Form : RealProxy
            {
                private readonly Grid grid;
                public Form(Grid grid) : base(typeof(IPluginForm)) { this.grid = grid; }
                public override IMessage Invoke(IMessage msg)
                {
                    var call = (IMethodCallMessage)msg;
                    object result = call.MethodName == "get_CatalogId" ? 1L
                        : call.MethodName == "get_ComponentList" ? grid.Components
                        : call.MethodName == "Grid" ? grid.Controller
                        : Default(((System.Reflection.MethodInfo)call.MethodBase).ReturnType);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName);
                object result;
                switch (call.MethodName)
                {
                    case "get_PluginForm": result = pluginForm; break;
                    case "get_MetaGrid": result = new MetaGrid(); break;
                    case "RowId": result = call.ArgCount == 0 ? Id : Utils.GetLong((DataRow)call.Args[0], 0); break;
                    case "SelectedRows": result = Selected; break;
                    case "SelectedRow": result = Selected.FirstOrDefault(); break;
                    default: result = Default(((System.Reflection.MethodInfo)call.MethodBase).ReturnType); break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }

            private static object Default(Type type)
            {
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        // What the action wrote to the log as errors (the actions log what they catch).
        static string LoggedErrors(Action run)
        {
            var target = new MemoryTarget { Layout = "${exception:format=tostring}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(target);
            LoggingConfiguration saved = LogManager.Configuration;
            LogManager.Configuration = config;
            try
            {
                run();
            }
            finally
            {
                LogManager.Configuration = saved;
            }
            return string.Join(Environment.NewLine, target.Logs);
        }

        /// <summary>
        /// Store edit: the action opens StoreFormDict on the list's focused row, which loads that
        /// store through STORE_BL.
        /// </summary>
        [Fact]
        public void StoreEditOpensTheStoreFormOnTheFocusedRow()
        {
            var grid = new Grid();
            string log = LoggedErrors(() => Create("ralraRex.Dictionary.Client.Actions.Store.EditAction").Execute(grid.Controller, null));

            Assert.Contains("RowId", grid.Calls);
            Assert.Contains("StoreFormDict.InitForm", log);
            Assert.Contains("STORE_BL.Load", log);
            Assert.Contains("SqlConnection", log);
        }

        /// <summary>
        /// Distribution matrix: deleting the selected row calls DISTRIBUTION_MATRIX_BL.Delete with the
        /// row's id (USP_GOODS_DISTRIBUTION_MATRIX_DEL through SqlClient).
        /// </summary>
        [Fact]
        public void DistributionMatrixDeleteReachesItsProcedure()
        {
            var grid = new Grid();
            grid.Selected.Add(Row("ID_DISTRIBUTION_MATRIX", 7L, "STATUS", "Active"));
            var delete = Create("ralraRex.Dictionary.Client.DistributionMatrix.Actions.DistributionMatrixDeleteAction");

            Assert.True(delete.IsEnabled(grid.Controller, null));
            var error = Assert.ThrowsAny<Exception>(() => delete.Execute(grid.Controller, null));
            Assert.Contains("DISTRIBUTION_MATRIX_BL.Delete", error.StackTrace);
            Assert.Contains("SqlConnection", error.StackTrace);
        }

        /// <summary>
        /// Cash register edit: the register of the focused row is loaded through
        /// CASH_REGISTER2_BL.LoadServer for the settings form.
        /// </summary>
        [Fact]
        public void CashRegisterEditLoadsTheRowsRegister()
        {
            var grid = new Grid();
            DataRow row = Row("ID_CASH_REGISTER", 3L);
            var edit = Create("ralraRex.Dictionary.Client.Actions.CashRegister.CashRegisterEditAction");

            Assert.True(edit.IsEnabled(grid.Controller, row));
            var error = Assert.ThrowsAny<Exception>(() => edit.Execute(grid.Controller, row));
            Assert.Contains("CASH_REGISTER2_BL.LoadServer", error.StackTrace);
            Assert.Contains("RowId", grid.Calls);
        }

        /// <summary>
        /// Visitor counter add: the settings form takes the name, and OK saves a counter with a new
        /// global id through VISITER_COUNTER_BL.Save.
        /// </summary>
        [Fact]
        public void VisiterCounterAddSavesTheNamedCounter()
        {
            var timer = new Timer { Interval = 100 };
            string shown = null;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form form = Application.OpenForms.Cast<Form>().Last();
                shown = form.GetType().Name;
                form.Controls.OfType<TextBox>().First().Text = "Вход";
                form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            timer.Start();

            var error = Assert.ThrowsAny<Exception>(() => Create("ralraRex.Dictionary.Client.VisiterCounter.VisiterCounterAddAction").Execute(new Grid().Controller, null));
            Assert.Equal("FrmVisiterCounter", shown);
            Assert.Contains("VISITER_COUNTER_BL.Save", error.StackTrace);
        }

        /// <summary>
        /// Contractor collapse: the two selected contractors are shown, and OK (confirmed) merges the
        /// first into the second through CONTRACTOR_BL.CollapseContractors.
        /// </summary>
        [Fact]
        public void ContractorCollapseMergesTheSelectedPair()
        {
            var grid = new Grid();
            grid.Selected.Add(Row("ID_CONTRACTOR", 5L, "NAME", "Аптека 5"));
            grid.Selected.Add(Row("ID_CONTRACTOR", 6L, "NAME", "Аптека 6"));
            var shown = new List<string>();
            Exception failed = null;
            var confirm = new Timer { Interval = 100 };
            confirm.Tick += (s, e) =>
            {
                confirm.Stop();
                // The confirmation (Mono's message box is a form): its first button is "Yes".
                Form box = Application.OpenForms.Cast<Form>().Last();
                shown.Add(box.GetType().Name);
                box.Controls.OfType<Button>().First().PerformClick();
            };
            var open = new Timer { Interval = 100 };
            open.Tick += (s, e) =>
            {
                open.Stop();
                Form form = Application.OpenForms.Cast<Form>().Last();
                shown.Add(form.GetType().Name);
                Assert.Equal(new[] { "Аптека 5", "Аптека 6" }, form.Controls.OfType<TextBox>().Select(t => t.Text));
                confirm.Start();
                try
                {
                    form.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }
                catch (Exception ex)
                {
                    failed = ex;
                    form.Close();
                }
            };
            open.Start();

            Create("ralraRex.Dictionary.Client.Contractor.Actions.ContractorCollapseAction").Execute(grid.Controller, null);
            Assert.Equal(new[] { "ContractorCollapseForm", "MessageBoxForm" }, shown);
            Assert.Contains("CONTRACTOR_BL.CollapseContractors", failed.StackTrace);
        }

        /// <summary>
        /// Promotion view: the form loads the focused row's promotion with its substitutes through
        /// PROMOTION_BL.
        /// </summary>
        [Fact]
        public void PromotionViewLoadsTheRowsPromotion()
        {
            var grid = new Grid();
            string log = LoggedErrors(() => Create("ralraRex.Dictionary.Client.Actions.Promotion.ViewAction").Execute(grid.Controller, null));

            Assert.Contains("RowId", grid.Calls);
            Assert.Contains("PromotionForm.InitForm", log);
            Assert.Contains("PROMOTION_BL.Load", log);
        }

        /// <summary>
        /// Defectura: removing goods from the stop list opens the stop list, read by its procedure.
        /// </summary>
        [Fact]
        public void DefecturaStopListOpensWithTheStopList()
        {
            var error = Assert.ThrowsAny<Exception>(() => Create("ralraRex.Dictionary.Client.Defectura.DeleteGoodsFromStopList").Execute(new Grid().Controller, null));
            Assert.Contains("StopListForm.Init", error.StackTrace);
            Assert.Contains("SqlConnection", error.StackTrace);
        }

        /// <summary>
        /// External stores: the settings module loads the store list through its controller.
        /// </summary>
        [Fact]
        public void ExternalStoreModuleLoadsTheStoreList()
        {
            var module = (IPluginModule)Activator.CreateInstance(Type.GetType("ralraRex.Dictionary.Client.ExternalStore.ExternalStoreSettingsPluginModule, ralraRex.Dictionary.Client", true));
            var error = Assert.ThrowsAny<Exception>(() => module.Execute());
            Assert.Contains("ExternalStoreController.Load", error.StackTrace);
            Assert.Contains("SqlConnection", error.StackTrace);
        }

        /// <summary>
        /// Typal routes: the dictionary's actions on its configuration. A live route is deleted
        /// (not restored) through TYPAL_ROUTE_BL.Delete with the row's id; edit opens TypalRouteForm
        /// on the focused route, loaded through TYPAL_ROUTE_BL.Load.
        /// </summary>
        [Fact]
        public void TypalRouteActionsReachTheRoutesBusinessLogic()
        {
            var grid = new Grid();
            DataRow live = Row("ID_TYPAL_ROUTE", 9L);
            live.Table.Columns.Add("DATE_DELETED", typeof(DateTime));
            var delete = Create("ralraRex.Dictionary.Client.TypalRoute.TypalRouteDelete");

            Assert.True(delete.IsEnabled(grid.Controller, live));
            Assert.False(Create("ralraRex.Dictionary.Client.TypalRoute.TypalRouteRestore").IsEnabled(grid.Controller, live));
            var error = Assert.ThrowsAny<Exception>(() => delete.Execute(grid.Controller, live));
            Assert.Contains("TYPAL_ROUTE_BL.Delete", error.StackTrace);
            Assert.Contains("SqlConnection", error.StackTrace);

            error = Assert.ThrowsAny<Exception>(() => Create("ralraRex.Dictionary.Client.TypalRoute.TypalRouteEdit").Execute(grid.Controller, live));
            Assert.Contains("TypalRouteForm.InitForm", error.StackTrace);
            Assert.Contains("TYPAL_ROUTE_BL.Load", error.StackTrace);
        }

        /// <summary>
        /// Claim types are not copied: the grid reaches ClaimTypeCopyAction's own IsEnabled through
        /// IPluginGridAction, not the dictionary's copy (whose form the configuration doesn't give).
        /// </summary>
        [Fact]
        public void ClaimTypeCopyStaysDisabledInTheGrid()
        {
            var grid = new Grid();
            Assert.False(Create("ralraRex.ClaimType.Client.ClaimTypeCopyAction").IsEnabled(grid.Controller, Row("ID_CLAIM_TYPE", 3L)));
        }

        private class NoRows : ICustomDataSourceComponent
        {
            public DataTable LoadTable(string query, List<MetaFilter> metaFilters, EFilterKind context) { return new DataTable(); }
        }

        /// <summary>
        /// "Show deleted" of the scaling ratios in the list the client builds: the action finds its
        /// own button by the metadata the button carries and offers the opposite next.
        /// </summary>
        [Fact]
        public void ScalingRatioShowDeletedRelabelsItsButton()
        {
            var grid = new MetaGrid { Mnemocode = "SCALING_RATIO", QueryCommon = "SELECT ID_SCALING_RATIO FROM SCALING_RATIO", RowId = "ID_SCALING_RATIO" };
            grid.MetaActionGrid.Add(new MetaActionPluginGrid
            {
                Mnemocode = "ScalingRatioShowDeleted", Text = "Показать удаленные", Visible = true,
                NetType = new MetaNetType { AssemblyName = "ralraRex.Dictionary.Client", TypeName = "ralraRex.Dictionary.Client.ScalingRatio.ScalingRatioShowDeleted" }
            });
            var plugin = new MetaPlugin { Mnemocode = "SCALING_RATIO" };
            plugin.MetaGrids.Add(grid);
            using (var view = new PluginFormView(plugin))
            {
                var list = (GridController)view.Grid(0);
                list.CustomDataSource = new NoRows();
                ToolStripItem button = list.GridControlPanel.ToolStrip.Items.Cast<ToolStripItem>().Single(i => i.Tag is MetaActionPluginGrid);
                button.PerformClick();
                Assert.Equal("Скрыть удаленные", button.Text);
                Assert.Equal(true, list.GetParameterValue("@SHOW_DELETED"));
            }
        }

        // A database without options (the tree control reads its scale factor from them).
        private class NoOptions : ralraRex.MetaData.Core.Interfaces.IDataService
        {
            public string ConnectionString { get { return string.Empty; } }
            public DataSet Execute(string query) { var ds = new DataSet(); ds.Tables.Add("SYS_OPTION"); return ds; }
            public DataSet Execute(string query, List<MetaParameter> parameters) { return Execute(query); }
            public object ExecuteScalar(string query) { return null; }
        }

        /// <summary>
        /// OKDP tree: a group (not the root) is edited from the tree panel of the list; the action
        /// loads the selected group through OKDP_BL.
        /// </summary>
        [Fact]
        public void OkdpGroupEditLoadsTheSelectedGroup()
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(long));
            table.Columns.Add("ID_PARENT", typeof(long));
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add(1L, 0L, "ОКДП");
            table.Rows.Add(2L, 1L, "Продукция");
            ralraRex.MetaData.Cache.SysOptionCached.DataService = new NoOptions();
            var panel = new ralraRex.Dictionary.Client.OKDP.OKDPGroupPanel();
            ralraRex.MetaData.Cache.SysOptionCached.DataService = null;
            var tree = (ContractorGroupTreeControl)panel.Control;
            tree.Initialize(table);
            var grid = new Grid();
            grid.Components.Add(panel);
            var edit = Create("ralraRex.Dictionary.Client.OKDP.EditGroupAction");

            Assert.False(edit.IsEnabled(grid.Controller, null));
            tree.SelectedNodeById(2);
            Assert.True(edit.IsEnabled(grid.Controller, null));
            var error = Assert.ThrowsAny<Exception>(() => edit.Execute(grid.Controller, null));
            Assert.Contains("OKDP_BL.Load", error.StackTrace);
        }

        private class PrintForm : IDocumentPrintForm, IReportForm
        {
            public readonly List<DataRowItem> Printed = new List<DataRowItem>();
            private DataRowItem document;
            public IReportForm GetReportForm(DataRowItem document) { this.document = document; return this; }
            public void Show() { }
            public void Print(IReportParams reportParams, short numberOfCopies = 1) { Printed.Add(document); }
            public void Export(string exportType, string fileName) { }
        }

        /// <summary>
        /// Document print: the print window prints every document it was given with the print form.
        /// </summary>
        [Fact]
        public void DocumentPrintWindowPrintsItsDocuments()
        {
            var printForm = new PrintForm();
            var documents = new List<DataRowItem> { new DataRowItem(1, Guid.NewGuid(), "", "Накладная 1") };
            using (var form = new ReportDocumentForm(printForm, new Grid().Controller, documents, string.Empty))
            {
                form.Show();
                form.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.Text == "Печать").PerformClick();
            }
            Assert.Equal(documents, printForm.Printed);
        }

        /// <summary>
        /// The progress window of the FARM import leaves the global trace listeners once it has
        /// closed, so later trace output no longer reaches its text box.
        /// </summary>
        [Fact]
        public void ProgressFormLeavesTraceListenersWhenClosed()
        {
            var form = new ProgressForm((s, e) => { }) { End = true };
            try
            {
                form.Show();
                form.Close();

                Assert.True(form.IsDisposed);
                Assert.DoesNotContain(form.trace, Trace.Listeners.Cast<TraceListener>());
            }
            finally
            {
                Trace.Listeners.Remove(form.trace);
            }
        }
    }
}
