/*
 * Calls a private step of the smart-scan window through reflection and checks that a scanned
 * marking code ends up focused in the detail rows of its document line. The test first puts two
 * lines in the window's grid. It then sets the private fields that name the key properties and
 * turns on row expansion. Finally it invokes the private method with the line and the code.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.SmartBarCodeScan.Client;
using Xunit;

namespace ralraRex.PartsH.Tests
{
    public class SmartScanDetailRowsTests
    {
        // After a scan the smart-scan window (SetFocusedRow, "expand rows" on) shows the line's marking
        // codes under the line and focuses the scanned code among them.
        [Fact]
        public void ScannedCodeIsFocusedInTheLineDetailRows()
        {
            using (var form = new RibbonFormKizSmartScan())
            {
                var scanned = new KizItem { GTIN_SGTIN = "04601234567890SCANNED000002" };
                var line = new DocumentItem
                {
                    ID_ITEM_GLOBAL = Guid.NewGuid(), GOODS_NAME = "Аспирин", QUANTITY = 3, IS_KIZ = true,
                    Kiz = new List<KizItem> { new KizItem { GTIN_SGTIN = "04601234567890SCANNED000001" }, scanned }
                };
                // xMG is the window's private grid control, and its data source is set directly.
                // An unrelated line is put first, so the focus has to move to the second row.
                var grid = (XtraUserControlMainGrid)Field(form, "xMG");
                grid.GridControlMain.DataSource = new List<DocumentItem> { new DocumentItem { ID_ITEM_GLOBAL = Guid.NewGuid(), QUANTITY = 1, Kiz = new List<KizItem>() }, line };
                // These private fields hold the property names by which lines and codes are
                // identified. Here they are set to ID_ITEM_GLOBAL and GTIN_SGTIN.
                SetField(form, "documentItemKey", "ID_ITEM_GLOBAL");
                SetField(form, "gtinSgtinKey", "GTIN_SGTIN");
                ((BarToggleSwitchItem)Field(form, "barToggleSwitchItemExpandChilds")).Checked = true;

                typeof(RibbonFormKizSmartScan).GetMethod("SetFocusedRow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { line, scanned });

                GridView items = grid.GridViewItems;
                Assert.Same(line, items.GetFocusedRow());
                // Detail view 0 of the focused row lists the line's Kiz codes. Both codes are
                // there, and the second one, the scanned code, is focused.
                var codes = (GridView)items.GetDetailView(items.FocusedRowHandle, 0);
                Assert.Equal(2, codes.RowCount);
                Assert.Same(scanned, codes.GetFocusedRow());
            }
        }

        /// <summary>
        /// Reads a private instance field by name. A wrong name makes GetField return null, and the
        /// call then throws a NullReferenceException.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void SetField(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
        }
    }
}
