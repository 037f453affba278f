using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Client;
using ralraRex.RobotUnloadedItems;
using Xunit;

namespace ralraRex.Movement.Tests
{
    public class MovementFormJobsTests
    {
        private static DataRow StateRow(string state)
        {
            var table = new DataTable();
            table.Columns.Add("DOCUMENT_STATE", typeof(string));
            return table.Rows.Add(state);
        }

        [Fact]
        public void ExportToXmlIsOfferedForProcessedMovementsOnly()
        {
            IPluginGridAction action = new Export2XML();
            Assert.True(action.IsEnabled(null, StateRow("PROC")));
            Assert.False(action.IsEnabled(null, StateRow("SAVE")));
            Assert.False(action.IsEnabled(null, null));
        }

        [Fact]
        public void RobotUnloadedItemEditNeedsACurrentRow()
        {
            IPluginGridAction action = new RobotUnloadItemsEdit();
            Assert.False(action.IsEnabled(null, null));
            Assert.True(action.IsEnabled(null, StateRow("SAVE")));
        }

        [Fact]
        public void BaseDocumentKindIsStoredAsItsTableDataKey()
        {
            Assert.Equal(ReplicationDocumentType.Values.Invoice, ReplicationDocumentType.GetReplicationDocumentType("INVOICE"));
            Assert.Equal(ReplicationDocumentType.Values.None, ReplicationDocumentType.GetReplicationDocumentType("NO_SUCH_PLUGIN"));
        }

        private class RowsView : IKizView<MOVEMENT_ITEM>
        {
            public TableEditorControl ItemsView { get { return null; } }
            public Control BarcodeView { get { return null; } }
            public IList<MOVEMENT_ITEM> Items { get; } = new List<MOVEMENT_ITEM>();
        }

        [Fact]
        public void ScannedCodeJoinsTheRowOfItsLotOnce()
        {
            var lot = Guid.NewGuid();
            var view = new RowsView();
            var row = new MOVEMENT_ITEM { ID_LOT_GLOBAL = lot };
            view.Items.Add(row);
            var controller = new KizController<MOVEMENT_ITEM>(view);
            int changes = 0;
            controller.QuantityChanged += (s, e) => changes++;
            var code = new KizLot { ID_KIZ_GLOBAL = Guid.NewGuid(), ID_LOT_GLOBAL = lot, BARCODE = "010460000000000021abc", QUANTITY = 1 };

            var first = controller.AddKiz(code);
            var again = controller.AddKiz(code);
            var stranger = controller.AddKiz(new KizLot { ID_KIZ_GLOBAL = Guid.NewGuid(), ID_LOT_GLOBAL = Guid.NewGuid() });

            Assert.Same(row, first.Entity);
            Assert.Same(first.Kiz, again.Kiz);
            Assert.Single(row.Kiz);
            Assert.Equal(1, changes);
            Assert.Null(stranger.Entity);
        }
    }
}
