using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;
using Xunit;

namespace ralraRex.MetaData.Core.Tests
{
    public class TableEditorControlTests
    {
        public class Line : ITableEditorItem
        {
            [TableField, DisplayName("Товар")]
            public string GOODS_NAME { get; set; }

            [TableField]
            public decimal QUANTITY { get; set; }

            [GridAttribute(Caption = "", ReadOnly = false)]
            public bool SELECTED { get; set; }

            public long ID_LOT { get; set; }
        }

        [Fact]
        public void ColumnsComeFromMarkedPropertiesOfTheRowType()
        {
            using (var editor = new TableEditorControl())
            {
                editor.ColumnHeaderCharacterCasing = CharacterCasing.Upper;
                editor.DataSource = new List<Line> { new Line { GOODS_NAME = "Аспирин", QUANTITY = 2 } };

                Assert.Equal(3, editor.DataGridView.Columns.Count);
                Assert.Equal("ТОВАР", editor.GetColumn("GOODS_NAME").HeaderText);
                Assert.Equal("QUANTITY", editor.GetColumn("QUANTITY").HeaderText);
                Assert.Equal("", editor.GetColumn("SELECTED").HeaderText);
                Assert.False(editor.GetColumn("SELECTED").ReadOnly);
                Assert.Null(editor.GetColumn("ID_LOT"));
            }
        }

        [Fact]
        public void SortOrdersTheListInPlaceAndKeepsTheCurrentItem()
        {
            var b = new Line { GOODS_NAME = "Б" };
            var items = new List<Line> { b, new Line { GOODS_NAME = "В" }, new Line { GOODS_NAME = "А" } };
            using (var editor = new TableEditorControl())
            {
                editor.DataSource = items;
                editor.CurrentRowIndex = 0;

                editor.Sort("GOODS_NAME", ListSortDirection.Ascending);

                Assert.Equal(new[] { "А", "Б", "В" }, items.ConvertAll(i => i.GOODS_NAME).ToArray());
                Assert.Same(b, editor.FocusedItem());
            }
        }

        private class Labels : IKizLabeling
        {
            public string GetLabel(int i) { return i == 0 ? "2 из 3" : null; }

            public bool IsValid(int i) { return false; }
        }

        [Fact]
        public void KizInfoOfARowIsTheCountOfItsLabel()
        {
            var first = new Line { GOODS_NAME = "А" };
            var second = new Line { GOODS_NAME = "Б" };
            using (var editor = new TableEditorControl())
            {
                editor.DataSource = new List<Line> { first, second };
                var grid = (DataGridViewEx)editor.DataGridView;
                grid.KizLabeling = new Labels();

                Assert.Equal(System.Tuple.Create(2, 3), grid.GetKizInfo(first));
                Assert.Null(grid.GetKizInfo(second));
            }
        }
    }
}
