/*
 * Checks the grid and tree controls: the action mask of the automatic menu of
 * ralraRexDataGridView, the percentage layout of bands and columns in ralraRexGridEditEx, and how
 * ralraRexTreeView builds and prunes nodes from a parent-keyed DataView as rows are added or
 * deleted.
 */
using System;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using ralraRex.Controls.NewControls;
using Xunit;

namespace ralraRex.Controls.Tests
{
    public class GridTests
    {
        [Fact]
        public void AMaskSwitchesOnlyTheMenuItemsOfItsBits()
        {
            using (ralraRexDataGridView grid = new ralraRexDataGridView())
            {
                // Only the CopyRow and DelRow bits are switched off; the other items keep their
                // state.
                grid.SetEnableMenuItem((long)(EDataGridViewAction.CopyRow | EDataGridViewAction.DelRow), false);

                Assert.False(grid.GetAutoMenuItem(EDataGridViewAction.CopyRow).Enabled);
                Assert.False(grid.GetAutoMenuItem(EDataGridViewAction.DelRow).Enabled);
                Assert.True(grid.GetAutoMenuItem(EDataGridViewAction.AddRow).Enabled);
                Assert.True(grid.GetAutoMenuItem(EDataGridViewAction.EditRow).Enabled);
                // A mask of -1 is rejected. Assert.Throws requires exactly Exception, not a
                // subclass.
                Assert.Throws<Exception>(() => grid.SetEnableMenuItem(-1, true));
            }
        }

        [Fact]
        public void BandAndColumnWidthsArePercentagesOfTheUsableWidth()
        {
            using (ralraRexGridEditEx grid = new ralraRexGridEditEx())
            {
                GridBand band = grid.AddGridBand("Товар", 40);
                GridColumn column = grid.AddColumn(band, 0, 50, "NAME", "Наименование", false);
                grid.Width = 532;
                // A grid 532 wide gives the 40% band a width of 200, which puts the usable width
                // at 500. The 50% column then gets half of the band, 100.
                grid.NormalizeColumns();

                Assert.Equal(200, band.Width);
                Assert.Equal(100, column.Width);
            }
        }

        [Fact]
        public void TheTreeHangsEachRowUnderItsParentWhateverTheOrderOfTheRows()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(long));
            table.Columns.Add("PARENT", typeof(long));
            table.Columns.Add("NAME", typeof(string));
            // The child row comes before its parent, yet it must still end up under it.
            table.Rows.Add(5L, 7L, "Анальгетики");
            table.Rows.Add(7L, 0L, "Лекарства");
            using (ralraRexTreeView tree = new ralraRexTreeView { KeyFieldName = "ID", ParentFieldName = "PARENT", DisplayFieldName = "NAME" })
            {
                tree.DataSource = table.DefaultView;
                Assert.Single(tree.Nodes);
                Assert.Equal("Лекарства", tree.Nodes[0].Text);
                Assert.Equal("Анальгетики", tree.Nodes[0].Nodes[0].Text);

                // A row added after binding is picked up from the view and becomes the root's
                // second child.
                table.Rows.Add(9L, 7L, "Витамины");
                Assert.Equal("Витамины", tree.Nodes[0].Nodes[1].Text);
            }
        }

        [Fact]
        public void DeletingRowsOneAfterAnotherRemovesTheirOwnNodes()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(long));
            table.Columns.Add("PARENT", typeof(long));
            table.Columns.Add("NAME", typeof(string));
            table.Rows.Add(7L, 0L, "Лекарства");
            table.Rows.Add(5L, 7L, "Анальгетики");
            table.Rows.Add(9L, 7L, "Витамины");
            // After AcceptChanges, deleted rows are marked Deleted rather than removed outright,
            // which is the case these one-after-another deletes exercise.
            table.AcceptChanges();
            using (ralraRexTreeView tree = new ralraRexTreeView { KeyFieldName = "ID", ParentFieldName = "PARENT", DisplayFieldName = "NAME" })
            {
                tree.DataSource = table.DefaultView;
                // Deleting index 1 removes Анальгетики. The deleted row leaves the view, so index
                // 1 then holds Витамины, which the second call removes.
                table.DefaultView.Delete(1);
                table.DefaultView.Delete(1);
                Assert.Empty(tree.Nodes[0].Nodes);

                table.DefaultView.Delete(0);
                Assert.Empty(tree.Nodes);
            }
        }
    }
}
