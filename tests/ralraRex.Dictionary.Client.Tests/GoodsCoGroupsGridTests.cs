using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.GoodsCoGroups;
using Xunit;

namespace ralraRex.Dictionary.Client.Tests
{
    public class GoodsCoGroupsGridTests
    {
        /// <summary>
        /// A list bound while the grid has the focus drops the row the binding selects, and then
        /// keeps the row the user selects and tells the subscribers of it.
        /// </summary>
        [Fact]
        public void FocusedGridKeepsTheUsersSelectionAfterBinding()
        {
            using (var form = new Form())
            {
                var grid = new DataGridViewAutoSelectionSuppressed { Dock = DockStyle.Fill };
                form.Controls.Add(grid);
                form.Show();
                grid.Focus();
                Assert.True(grid.ContainsFocus);
                var table = new DataTable();
                table.Columns.Add("NAME", typeof(string));
                table.Rows.Add("Аспирин");
                table.Rows.Add("Анальгин");

                grid.DataSource = table;
                Assert.Equal(0, grid.SelectedRows.Count);
                int told = 0;
                grid.SelectionChanged += (s, e) => told++;
                grid.Rows[1].Selected = true;

                Assert.True(grid.Rows[1].Selected);
                Assert.True(told > 0);
            }
        }
    }
}
