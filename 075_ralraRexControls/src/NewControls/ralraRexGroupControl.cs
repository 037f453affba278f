using System;
using System.Windows.Forms;
using System.ComponentModel;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Controls.NewControls
{
#pragma warning disable 0618
    /// <summary>
    /// Represents a customized GroupControl instance.
    /// </summary>
    [Obsolete]
    [ToolboxItem(false)]
    public class ralraRexGroupControl : DevExpress.XtraEditors.GroupControl
    {
        /// <summary>
        /// Initializes a new instance of the ralraRexGroupControl class with default settings.
        /// </summary>
        public ralraRexGroupControl()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance owned by the given container (designer code).
        /// </summary>
        public ralraRexGroupControl(IContainer container)
            : this()
        {
            container.Add(this);
        }

        private void InitializeComponent()
        {

        }
    }
#pragma warning restore 0618
}
