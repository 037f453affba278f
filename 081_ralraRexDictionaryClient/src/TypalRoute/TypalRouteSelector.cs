/*
 * Provides a read-only selector bound to the TYPAL_ROUTE plugin. Before a value change goes ahead,
 * it sets the item's display text from its row's NAME column. The constructor creates the
 * component container that Dispose later releases.
 */
namespace ralraRex.Dictionary.Client.TypalRoute
{
    using ralraRex.CommonEx.Controls;

    public class TypalRouteSelector : MetaPluginDictionarySelectControl
    {
        private System.ComponentModel.IContainer components;

        public override string PluginMnemocode { get { return "TYPAL_ROUTE"; } }

        protected override bool OnCancelValueChanging(ralraRex.MetaData.Client.DataRowItem value)
        {
            if (value != null && value.Row != null)
            {
                // A DBNull NAME yields empty text instead of a failed cast; items without a row
                // keep their existing text.
                var name = value.Row.IsNull("NAME") ? string.Empty : (string)value.Row["NAME"];
                value.Text = name;
            }
            return base.OnCancelValueChanging(value);
        }
        public TypalRouteSelector()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the control ends up read-only.
            ReadOnly = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
