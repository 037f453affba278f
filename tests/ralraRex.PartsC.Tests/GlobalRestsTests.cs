/*
 * Round-trips SortingOptions through Serialize and Deserialize and checks that column order and
 * direction are kept. Input that is not valid must give empty options and a null sort for a grid.
 */
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.GlobalRests;
using Xunit;

namespace ralraRex.PartsC.Tests
{
    public class GlobalRestsTests
    {
        [Fact]
        public void SavedSortOrderComesBackInItsPriority()
        {
            var so = new SortingOptions();
            so.Columns.Add(new SortingColumnOptions { FieldName = "GOODS_NAME", IsAscending = true });
            so.Columns.Add(new SortingColumnOptions { FieldName = "BEST_BEFORE", IsAscending = false });

            var back = SortingOptions.Deserialize(SortingOptions.Serialize(so));

            Assert.Equal(new[] { "GOODS_NAME", "BEST_BEFORE" }, back.Columns.ConvertAll(c => c.FieldName));
            Assert.True(back.Columns[0].IsAscending);
            Assert.False(back.Columns[1].IsAscending);
        }

        [Fact]
        public void BrokenSettingsGiveNoSorting()
        {
            // The input is not valid base64. Deserialize must still return an object, with no
            // columns, instead of throwing.
            var back = SortingOptions.Deserialize("not base64!");

            Assert.Empty(back.Columns);
            Assert.Null(back.GetSortOptions(new GridView()));
        }
    }
}
