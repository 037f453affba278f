using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MFS;
using Xunit;

namespace ralraRex.MetaData.Core.Tests
{
    public class MultiFilterStringTests
    {
        [Fact]
        public void AutoModePicksTheFirstKindThatAcceptsTheValue()
        {
            var code = new MFSItem("CODE", "Код", "", v => v.StartsWith("*"));
            var name = new MFSItem("NAME", "Наименование", "", v => v.Length > 0);
            using (var combo = new ComboBox())
            using (var collection = new MFSCollection(combo, new BindingList<MFSItem> { code, name }))
            {
                collection.AllowAutoSelectionItem = true;

                Assert.True(collection.Validate("*123"));
                Assert.Same(code, combo.SelectedItem);
                Assert.True(collection.Validate("аспирин"));
                Assert.Same(name, combo.SelectedItem);
                Assert.False(collection.Validate(""));

                collection.AllowAutoSelectionItem = false;
                combo.SelectedItem = code;
                Assert.False(collection.Validate("аспирин"));
            }
        }
    }
}
