using System.Windows.Forms;
using ralraRex.GenericInvoiceLoader;
using ralraRex.GenericInvoiceLoader.Panel;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    public class GenericLoaderFormatPanelTests
    {
        /// <summary>
        /// The loader wizard's first step: choosing a format gives that format's mapper and lets the
        /// wizard go on; clearing the step drops both.
        /// </summary>
        [Fact]
        public void ChosenFormatGivesItsMapperAndClearingDropsIt()
        {
            using (var panel = new FormatPanel())
            {
                Assert.False(panel.IsValid());
                ((RadioButton)panel.Controls.Find("rbXml", true)[0]).Checked = true;
                Assert.IsType<XmlMapper>(panel.Mapper);
                Assert.True(panel.IsValid());

                panel.ClearValid();
                Assert.Null(panel.Mapper);
                Assert.False(panel.IsValid());
            }
        }
    }
}
