using System.Windows.Forms;
using ralraRex.Controls.PropertyTree;
using ralraRex.Controls.PropertyTree.Test;
using Xunit;

namespace ralraRex.Controls.Tests
{
    public class PropertyTreeTests
    {
        [Fact]
        public void TheTestFormShowsEachObjectUnderTheDescriptionsOfItsType()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                PropertyTreeView view = (PropertyTreeView)form.Controls.Find("propertyTreeView1", true)[0];

                Assert.Equal(2, view.Nodes.Count);
                TreeNode a = view.Nodes[0];
                Assert.Equal("Test mapping of ObjectA", a.Text);
                Assert.Equal(new[] { "Name", "Items" }, new[] { a.Nodes[0].Text, a.Nodes[1].Text });

                // A container description gets one node per object, then its properties and sub-descriptions.
                TreeNode b = view.Nodes[1].Nodes[0];
                Assert.Equal(typeof(ObjectB).FullName, b.Text);
                Assert.Equal("IntValue", b.Nodes[0].Text);
                Assert.Equal("Test mapping of ObjectB with subnodes Level 1", b.Nodes[1].Text);
                Assert.Equal("IntValue", b.Nodes[1].Nodes[0].Text);

                TreeView tree = (TreeView)form.Controls.Find("propertyTree1", true)[0].Controls[0];
                Assert.Equal(new[] { "Test mapping of ObjectA", "Test mapping of ObjectB" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text });
            }
        }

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
