// Stand-in for DevExpress.XtraEditors.BarCodeControl: a control that shows a bar code of its Text (or
// BinaryData) through its Symbology; the stand-in renderer draws the data, not the bars.
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraEditors
{
    public class BarCodeControl : BaseControl
    {
        private BarCodeGeneratorBase symbology = new QRCodeGenerator();
        private byte[] binaryData;

        public BarCodeControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.White;
        }

        public BarCodeGeneratorBase Symbology { get { return symbology; } set { symbology = value; Invalidate(); } }
        /// <summary>
        /// This stub never reads AutoModule, while in DevExpress it makes the control work out the
        /// module size from its own size.
        /// </summary>
        public bool AutoModule { get; set; }
        public bool ShowText { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }

        public byte[] BinaryData
        {
            get { return binaryData; }
            set { binaryData = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e) { base.OnTextChanged(e); binaryData = null; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string data = binaryData != null ? Encoding.UTF8.GetString(binaryData) : Text;
            if (symbology != null) symbology.Draw(e.Graphics, Rectangle.Inflate(ClientRectangle, -Padding.Left, 0), data, Font, ShowText);
        }
    }
}
