using System.Linq;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.Invoice.Client;
using Xunit;

namespace ralraRex.ARMCasherNew.Tests
{
    /// <summary>
    /// The designers take their image lists from the forms' resources and then name each image
    /// (SetKeyName): the cash-out window with its shortcut panel and the invoice item form construct.
    /// </summary>
    public class ImageListResourcesTests
    {
        private class Panel : ARMShotcutTooltipPanel
        {
            public int ImageCount { get { return imageList.Images.Count; } }
        }

        [Fact]
        public void FormsReadTheirImageListsFromResources()
        {
            using (var panel = new Panel())
                Assert.Equal(4, panel.ImageCount);
            using (var cashOut = new FrmCashOut())
                Assert.Equal(2, cashOut.Controls.OfType<ARMShotcutTooltipPanel>().Single().Items.Count);
            using (var item = new InvoiceItemForm())
                Assert.Equal(2, ((System.Windows.Forms.ButtonBase)item.Controls.Find("bImportant", true).Single()).ImageList.Images.Count);
        }
    }
}
