/*
 * Each test drives one job through its public entry point. These are the export action's enabling
 * and its XML writer, and the operational request controller. Then come the waiting form's trip
 * from object to controls and back, and the calculation parameters read from XML with and without
 * periods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Calculation.Client;
using ralraRex.Request.Client;
using ralraRex.Request.Summary.BusinessObjects;
using Xunit;

namespace ralraRex.Movement.Tests
{
    /// <summary>
    /// The request export, the operational request editor, taking lines off waiting and the auto
    /// request's template parameters.
    /// </summary>
    public class RequestRemainderJobsTests
    {
        [Fact]
        public void ExportIsForProcessedRequestsAndWritesRequestsWithLinesAndSupplierCodes()
        {
            var table = new DataTable();
            table.Columns.Add("DOC_STATE");
            // Only a row whose DOC_STATE is PROC enables the export; SAVE does not. Rows.Add
            // returns the row it adds.
            Assert.True(new ExportRequestAction().IsEnabled(null, table.Rows.Add("PROC")));
            Assert.False(new ExportRequestAction().IsEnabled(null, table.Rows.Add("SAVE")));

            var item = new EXPORT_REQUEST_SUMMARY_ITEM { GOODS_NAME = "Аспирин", QUANTITY = 3 };
            item.Codes.Add(new EXPORT_REQUEST_SUMMARY_ITEM_GOODS_CODE { SUPPLIER_NAME = "S", GOODS_CODE_SUP = "A-1" });
            var request = new EXPORT_REQUEST_SUMMARY { DOC_NUMBER = "17" };
            request.Items.Add(item);
            string file = Path.GetTempFileName();
            // The file nests REQUESTS/REQUEST, then ITEMS/ITEM under each request, then CODES/CODE
            // under each item.
            RequestObjectController.WriteRequestSummaryXml(new List<EXPORT_REQUEST_SUMMARY> { request }, file);
            var doc = new XmlDocument();
            doc.Load(file);
            File.Delete(file);
            Assert.Equal("17", doc.SelectSingleNode("/REQUESTS/REQUEST/DOC_NUMBER").InnerText);
            Assert.Equal("Аспирин", doc.SelectSingleNode("/REQUESTS/REQUEST/ITEMS/ITEM/GOODS_NAME").InnerText);
            Assert.Equal("A-1", doc.SelectSingleNode("/REQUESTS/REQUEST/ITEMS/ITEM/CODES/CODE/GOODS_CODE_SUP").InnerText);
        }

        [Fact]
        public void OperationalRequestOpensInItsFormAndADeletedOneIsReadOnly()
        {
            // With no grid and no row the edit action is disabled.
            Assert.False(new EditRequestOperationalAction().IsEnabled(null, null));
            var controller = new RequestOperationalObjectController(null);
            using (var form = controller.EditForm)
                Assert.IsType<RequestOperationalForm>(form);
            Assert.True(controller.CanModifyObject(new REQUEST_OPERATIONAL()));
            // Setting DATE_DELETED makes the request read-only.
            Assert.False(controller.CanModifyObject(new REQUEST_OPERATIONAL { DATE_DELETED = DateTime.Today }));
        }

        [Fact]
        public void WaitingFormKeepsTheSelectionAndHandsTheMarkedLinesToTheRemoval()
        {
            var controller = new RequestWaitingController();
            using (var form = (RequestWaitingForm)controller.EditForm)
            {
                var shown = new REQUEST_WAITING { Selection = RequestWaitingSelection.Period, DATE_FROM = new DateTime(2024, 1, 1), DATE_TO = new DateTime(2024, 1, 31) };
                shown.Items.Add(new REQUEST_ITEM_WAITING { Selected = true });
                form.Object2Control(shown);
                var saved = new REQUEST_WAITING { Selection = RequestWaitingSelection.LastDays };
                // Control2Object fills a different object, overwriting its LastDays selection with
                // what the form shows.
                form.Control2Object(saved);
                Assert.Equal(RequestWaitingSelection.Period, saved.Selection);
                Assert.Equal(new DateTime(2024, 1, 1), saved.DATE_FROM);
                // The end date comes back extended to 23:59:59 of its day.
                Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), saved.DATE_TO);
                // The selected mark of the one line survives the trip through the form.
                Assert.True(Assert.Single(saved.Items).Selected);
            }
        }

        [Fact]
        public void AutoRequestReadsTheTemplateParametersWithoutItsPeriods()
        {
            var template = new RequestCalculationParams();
            template.Parameters.Add(new UnmarketableParam { DaysUnmarketable = 45 });
            template.Parameters.Add(new PeriodsParams());
            var read = new RequestCalculationParams();
            // With true the PeriodsParams entry is skipped, leaving only the unmarketable
            // parameter with its 45 days.
            read.FromXml(template.ToXml(), true);
            Assert.Equal(45, Assert.IsType<UnmarketableParam>(Assert.Single(read.Parameters)).DaysUnmarketable);
            read.FromXml(template.ToXml(), false);
            // Two after the second read, not three, so FromXml replaces the parameter list instead
            // of appending to it.
            Assert.Equal(2, read.Parameters.Count);
        }
    }
}
