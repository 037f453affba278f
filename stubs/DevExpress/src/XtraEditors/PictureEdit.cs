// Stand-in for DevExpress.XtraEditors.PictureEdit: shows an image (a WinForms PictureBox); EditValue is
// the image or its bytes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox box = new PictureBox();

        public PictureEdit() { SetInner(box); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemPictureEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        protected override void UpdateInnerFromValue()
        {
            var bytes = EditValue as byte[];
            if (bytes != null && bytes.Length > 0)
            {
                try { box.Image = Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { box.Image = null; }
            }
            else box.Image = EditValue as Image;
        }
    }
}
