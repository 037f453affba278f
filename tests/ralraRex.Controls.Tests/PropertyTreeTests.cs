/*
 * Checks that PropertyTreeView shows a selected list property in its DetailsView grid. The tree is
 * built from a one-element array using TestDescription. Under the object's node, child 1 is
 * expected to be its Items list. Child 0 is expected to be a property that is not a list, and
 * selecting it clears the grid.
 */
using System.Windows.Forms;
using ralraRex.Controls.PropertyTree;
using ralraRex.Controls.PropertyTree.Test;
using Xunit;

namespace ralraRex.Controls.Tests
{
    public class PropertyTreeTests
    {
        [Fact]
        public void SelectingAListPropertyShowsTheListInTheDetailsView()
        {
            ObjectA source = new ObjectA();
            source.Items.Add(new ObjectA.ObjectAItem());
            using (Form form = new Form())
            {
                PropertyTreeView view = new PropertyTreeView();
                DataGridView details = new DataGridView();
                form.Controls.Add(view);
                form.Controls.Add(details);
                form.Show();
                view.DetailsView = details;
                view.DataDescription = new TestDescription();
                view.DataSource = new object[] { source };

                view.SelectedNode = view.Nodes[0].Nodes[1];
                Assert.Same(source.Items, details.DataSource);

                view.SelectedNode = view.Nodes[0].Nodes[0];
                Assert.Null(details.DataSource);
            }
        }
    }
}
