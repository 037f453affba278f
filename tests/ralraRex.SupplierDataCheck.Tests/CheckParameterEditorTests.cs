/*
 * Creates a check parameter from its stored XML, choosing the type by the check's mnemocode. It
 * binds the parameter to its own editing control with Object2Control and inspects the child
 * controls the user would edit. The using block disposes each control.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using Xunit;

namespace ralraRex.SupplierDataCheck.Tests
{
    /// <summary>
    /// Editing a check's parameters (ParameterEditAction): the parameters come from the check's XML
    /// and the check's own editing control shows them.
    /// </summary>
    public class CheckParameterEditorTests
    {
        [Fact]
        public void GoodsGroupScalesFromTheCheckXmlAreShownForEditing()
        {
            string mnemocode = new SupplierDataCheckDescription(TypeSupplierDataCheck.SupplierAdpriceOverMax4GoodsGroup).Mnemocode;
            // Of three scales, one has an id and a name, one an id only and one no IdGoodsGroup.
            // Only the first two reach the editor's binding source, in document order.
            string xml = string.Format(
                "<XML><GoodsGroupScale><IdGoodsGroup>{0}</IdGoodsGroup><GoodsGroupName>Витамины</GoodsGroupName><SupplierAdprice>12</SupplierAdprice></GoodsGroupScale>" +
                "<GoodsGroupScale><IdGoodsGroup>{1}</IdGoodsGroup><SupplierAdprice>15</SupplierAdprice></GoodsGroupScale>" +
                "<GoodsGroupScale><SupplierAdprice>20</SupplierAdprice></GoodsGroupScale></XML>", Guid.NewGuid(), Guid.NewGuid());

            ISupplierDataCheckParameter parameter = SUPPLIER_DATA_CHECK.CreateParameter(mnemocode, xml);
            using (ISupplierDataCheckParameterEditingControl control = parameter.Control)
            {
                control.Object2Control(parameter);

                // Single requires exactly one table editor among the control's direct children.
                var table = ((Control)control).Controls.OfType<TableEditorControl>().Single();
                Assert.Equal(2, table.BindingSource.Count); // a scale without a group is dropped
                Assert.Equal("Витамины", ((GoodsGroupAdpriceScale)table.BindingSource[0]).GoodsGroupName);
            }
        }

        [Fact]
        public void MarkupPercentAboveHundredIsShownForEditing()
        {
            string mnemocode = new SupplierDataCheckDescription(TypeSupplierDataCheck.MinPercMarkupOfOutsideOrders).Mnemocode;
            ISupplierDataCheckParameter parameter = SUPPLIER_DATA_CHECK.CreateParameter(mnemocode, "<XML><Percent>150</Percent></XML>");
            using (ISupplierDataCheckParameterEditingControl control = parameter.Control)
            {
                control.Object2Control(parameter);

                // NumericUpDown throws when Value is set above its Maximum, so reading back 150
                // shows the control's range admits percentages over 100.
                Assert.Equal(150m, ((Control)control).Controls.OfType<NumericUpDown>().Single().Value);
            }
        }
    }
}
