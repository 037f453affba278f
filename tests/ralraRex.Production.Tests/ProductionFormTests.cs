/*
 * Fills the production edit form from a document with two lines and finds the controls by walking
 * the whole control tree. It checks both directions: the grid shows the lines and a label shows
 * the sum, and an edited comment and the sum come back into the document.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.Production.BusinessObjects;
using ralraRex.Production.Client;
using Xunit;

namespace ralraRex.Production.Tests
{
    /// <summary>
    /// The production document's grid actions as the client's loader creates them, and its edit
    /// form (ProductionController.EditForm).
    /// </summary>
    public class ProductionFormTests
    {
        [Fact]
        public void FormShowsTheLinesAndTakesBackTheHeader()
        {
            var production = new PRODUCTION { Mnemocode = "П-1", Date = new DateTime(2024, 3, 10), Comment = "старый" };
            production.Items.Add(new PRODUCTION_ITEM { Name = "Мазь", Quantity = 2, PriceSal = 110 });
            production.Items.Add(new PRODUCTION_ITEM { Name = "Капли", Quantity = 1, PriceSal = 50 });

            using (var form = new ProductionForm())
            {
                form.Object2Control(production);
                var grid = All(form).OfType<DataGridView>().Single();
                Assert.Equal(2, ((BindingSource)grid.DataSource).Count);
                // The sum is quantity times sale price: 2 * 110 + 1 * 50 = 270.
                Assert.Contains(All(form).OfType<Label>(), l => l.Text.StartsWith("Сумма: 270"));

                // The comment box is found by its current text, since no control is looked up by
                // name.
                All(form).OfType<TextBox>().Single(t => t.Text == "старый").Text = "новый";
                form.Control2Object(production);
                Assert.Equal("новый", production.Comment);
                Assert.Equal(270, production.SumSal);
            }
        }

        /// <summary>
        /// Yields each control before its children, depth first, so controls inside nested panels
        /// are found too.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }
    }
}
