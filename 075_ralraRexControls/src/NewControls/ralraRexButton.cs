/*
 * A Button that switches on compatible GDI+ text rendering in both constructors; the container
 * overload also adds itself to the given container.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls {
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class ralraRexButton : Button {
        public  ralraRexButton() {
            InitializeComponent();
        }

        public  ralraRexButton(IContainer container) {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            container.Add(this);
            InitializeComponent();
        }

        protected  override void Dispose(bool disposing) {
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            UseCompatibleTextRendering = true;
        }
    }
}
