using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.InternetOrder.Client;
using ralraRex.InternetOrder.PresentationControllers;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.InternetOrder.Tests
{
    /// <summary>
    /// Part 129's order editing and processing: the list's cancel/delete/processing actions, the
    /// cancel-reason and quantity dialogs, and the rules of INTERNET_ORDER_BL they rest on.
    /// </summary>
    public class InternetOrderEditingTests
    {
        private static readonly Guid Parent = Guid.NewGuid();

        private static DataRow Row(string state, Guid id, Guid parent)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID_INTERNET_ORDER_GLOBAL", typeof(Guid));
            table.Columns.Add("ID_INTERNET_ORDER_PARENT_GLOBAL", typeof(Guid));
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            table.Columns.Add("IS_HUB_ITEM_EXISTS", typeof(string));
            table.Columns.Add("HUB_INVOICE_STATE", typeof(string));
            table.Columns.Add("INTERNET_ORDER_PREPAYMENT", typeof(bool));
            return table.Rows.Add(id, parent, state, null, null, false);
        }

        /// <summary>
        /// The client's plug-in loader creates the order list's actions by the class and assembly
        /// names of their PLUGIN rows.
        /// </summary>
        [Theory]
        [InlineData("InternetOrderAddAction")]
        [InlineData("InternetOrderEditAction")]
        [InlineData("InternetOrderCancelAction")]
        [InlineData("InternetOrderDeleteAction")]
        [InlineData("InternetOrderInvoiceOutCreateAction")]
        [InlineData("InternetOrderPrereserveAction")]
        [InlineData("InternetOrderProcAction")]
        [InlineData("InternetOrderReleaseLockByRequest")]
        public void LoaderCreatesTheOrderListActions(string className)
        {
            DataTable table = new DataTable("PLUGIN");
            foreach (string column in new[] { "ID_PLUGIN", "NAME", "DESCRIPTION", "MNEMOCODE", "PLUGIN_GUID", "CLASS_NAME", "ASSEMBLY_NAME", "ID_PARAMETERS_SHEME", "ID_FOLDER" })
                table.Columns.Add(column);
            table.Rows.Add(1, "Интернет-заказы", null, "INTERNET_ORDER", Guid.NewGuid().ToString(),
                "ralraRex.InternetOrder.Client." + className, "ralraRex.InternetOrder", 0, 0);

            object action = PluginLoader.Create(new PLUGIN(table.Rows[0]));

            Assert.IsAssignableFrom<IPluginGridAction>(action);
        }

        [Fact]
        public void CancelAndDelete_OnlyBeforeProcessing()
        {
            foreach (Func<IGridController, DataRow, bool> isEnabled in new Func<IGridController, DataRow, bool>[]
                { new InternetOrderCancelAction().IsEnabled, new InternetOrderDeleteAction().IsEnabled })
            {
                Assert.True(isEnabled(null, Row("WAIT_HUB", Parent, Guid.Empty)));
                Assert.False(isEnabled(null, Row("PROC", Parent, Guid.Empty)));
                Assert.False(isEnabled(null, null));
            }
        }

        [Fact]
        public void Processing_OnlyParentOrders_InvoiceOut_OnlyChildOrders()
        {
            DataRow parent = Row("SAVE", Parent, Parent);
            DataRow child = Row("SAVE", Guid.NewGuid(), Parent);

            Assert.True(new InternetOrderProcAction().IsEnabled(null, parent));
            Assert.False(new InternetOrderProcAction().IsEnabled(null, child));
            Assert.True(new InternetOrderPrereserveAction().IsEnabled(null, parent));
            Assert.False(new InternetOrderPrereserveAction().IsEnabled(null, Row("WAIT_HUB", Parent, Parent)));
            Assert.True(new InternetOrderReleaseLockByRequest().IsEnabled(null, parent));
            Assert.False(new InternetOrderReleaseLockByRequest().IsEnabled(null, child));
            Assert.True(new InternetOrderInvoiceOutCreateAction().IsEnabled(null, child));
            Assert.False(new InternetOrderInvoiceOutCreateAction().IsEnabled(null, parent));
        }

        [Fact]
        public void CancelReason_OwnReasonNeedsText_ListedReasonIsEnough()
        {
            Guid id = Guid.NewGuid();
            using (FrmAscReasonOrderCancel frm = new FrmAscReasonOrderCancel(
                new List<INTERNET_ORDER_REASON_CANCEL> { new INTERNET_ORDER_REASON_CANCEL { ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL = id, NAME = "Передумал" } }))
            {
                Assert.Equal(id, frm.InternetOrderReasonCancel.ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL);
                Assert.True(frm.CanAccept());

                frm.SelectedReasonIndex = 0;
                Assert.Equal(Guid.Empty, frm.InternetOrderReasonCancel.ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL);
                Assert.False(frm.CanAccept());
                frm.TextReason = "Нет в наличии";
                Assert.True(frm.CanAccept());
            }
        }

        [Fact]
        public void SiteCancel_SendsOrderId_ConfirmedOnlyByErrorCodeZero()
        {
            Guid id = Guid.NewGuid();

            Assert.Equal(id.ToString(), InternetOrderGardeliaAquiringCancel.CreateOrder(id, "Аптека").data.id_internet_order_global);
            Assert.True(InternetOrderGardeliaAquiringCancel.IsConfirmed(new OnlineTerminal.MiveNix.Response { error_code = "0" }));
            Assert.False(InternetOrderGardeliaAquiringCancel.IsConfirmed(new OnlineTerminal.MiveNix.Response { error_code = "12" }));
            Assert.False(InternetOrderGardeliaAquiringCancel.IsConfirmed(null));
        }

        [Fact]
        public void AddQuantity_LimitedByLotUnlessGoodsOrService()
        {
            using (FrmInternetOrderAddQuantity frm = new FrmInternetOrderAddQuantity { QuantityMax = 3 })
            {
                Assert.True(frm.IsQuantityAllowed(3));
                Assert.False(frm.IsQuantityAllowed(4));
                Assert.False(frm.IsQuantityAllowed(0));
                frm.EnabledOverQuantMaximum = true;
                Assert.True(frm.IsQuantityAllowed(4));
            }
        }

        [Fact]
        public void NumberUniqueness_DuplicateAllowedOnlyByOption()
        {
            Assert.Equal(EInternetOrderUnique.Uniqued, INTERNET_ORDER_BL.UniqueByCount(0, false));
            Assert.Equal(EInternetOrderUnique.NotUniquedEnabled, INTERNET_ORDER_BL.UniqueByCount(1, true));
            Assert.Equal(EInternetOrderUnique.NotUniquedDisabled, INTERNET_ORDER_BL.UniqueByCount(2, false));
        }

        [Fact]
        public void RecalcAndDiscount_SumsByQuantity_LineWithoutDiscountPriceGivesNone()
        {
            INTERNET_ORDER order = new INTERNET_ORDER();
            order.Items.Add(new INTERNET_ORDER_ITEM { PRICE = 100m, PRICE_DISCOUNT = 90m, QUANTITY = 3 });
            order.Items.Add(new INTERNET_ORDER_ITEM { PRICE = 10.005m, QUANTITY = 1 });
            INTERNET_ORDER_BL bl = new INTERNET_ORDER_BL();

            bl.RecalcItems(ref order);

            Assert.Equal(300m, order.Items[0].SUM);
            Assert.Equal(270m, order.Items[0].SUM_DISCOUNT);
            Assert.Equal(10.01m, order.Items[1].SUM_DISCOUNT);
            Assert.Equal(30m, bl.CalcDiscount(order));
        }

        [Fact]
        public void StoreTypesOption_ReadAsTheOptionEditorWritesIt_BadValueGivesNone()
        {
            string xml = ObjectXmlSerializer.ToXml(new OptionValue { Types = { new DataRowItem(0, Guid.NewGuid(), "MAIN", "Основной") } }).InnerXml;

            List<DataRowItem> types = INTERNET_ORDER_BL.ParseStoreTypes(xml);

            Assert.Equal("MAIN", Assert.Single(types).Code);
            Assert.Empty(INTERNET_ORDER_BL.ParseStoreTypes("<XML"));
            Assert.Empty(INTERNET_ORDER_BL.ParseStoreTypes(null));
        }

        [Fact]
        public void ReadyForProcess_ByStateAndParent_AutoOnlyWhenEveryLineHasLot()
        {
            INTERNET_ORDER order = new INTERNET_ORDER { ID_INTERNET_ORDER_GLOBAL = Parent, DOCUMENT_STATE = "SAVE" };
            order.Items.Add(new INTERNET_ORDER_ITEM { ID_LOT_GLOBAL = Guid.NewGuid() });

            Assert.True(InternetOrdersPresenter.IsInternetOrderReadyForProcess(order));
            Assert.True(InternetOrdersPresenter.IsInternetOrderItemReadyForProcessAuto(order));

            order.Items.Add(new INTERNET_ORDER_ITEM());
            Assert.False(InternetOrdersPresenter.IsInternetOrderItemReadyForProcessAuto(order));
            order.DOCUMENT_STATE = "PROC";
            Assert.False(InternetOrdersPresenter.IsInternetOrderReadyForProcess(order));
            order.DOCUMENT_STATE = "SAVE";
            order.ID_INTERNET_ORDER_PARENT_GLOBAL = Guid.NewGuid();
            Assert.False(InternetOrdersPresenter.IsInternetOrderReadyForProcess(order));
        }

        /// <summary>The store-type option's value as 070's option editor writes it.</summary>
        public class OptionValue
        {
            private readonly List<DataRowItem> _types = new List<DataRowItem>();

            [XmlProperty("INTERNET_ORDER_LOT_STORE_TYPES")]
            public List<DataRowItem> Types
            {
                get { return _types; }
            }
        }
    }
}
