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
    public class ralraRexGroupControl : GroupBox
    {
        /// <summary>
        /// Initializes a new instance of the ralraRexGroupControl class with default settings.
        /// </summary>
        public ralraRexGroupControl()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {

        }
    }
#pragma warning restore 0618
}
