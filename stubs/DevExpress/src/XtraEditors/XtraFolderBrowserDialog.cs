// Stand-in for DevExpress.XtraEditors.XtraFolderBrowserDialog: a folder picker (the WinForms FolderBrowserDialog).
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.CommonDialogs;

namespace DevExpress.XtraEditors
{
    public class XtraFolderBrowserDialog : Component
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
        public XtraFolderBrowserDialog(IContainer container) { container.Add(this); }

        public string SelectedPath { get { return dialog.SelectedPath; } set { dialog.SelectedPath = value; } }
        public string Description { get { return dialog.Description; } set { dialog.Description = value; } }
        /// <summary>
        /// Only stored here: the shown dialog ignores Title and DialogStyle, which DevExpress uses
        /// for its caption and look.
        /// </summary>
        public string Title { get; set; }
        public System.Environment.SpecialFolder RootFolder { get { return dialog.RootFolder; } set { dialog.RootFolder = value; } }
        public FolderBrowserDialogStyle DialogStyle { get; set; }

        public DialogResult ShowDialog() { return dialog.ShowDialog(); }

        protected override void Dispose(bool disposing) { if (disposing) dialog.Dispose(); base.Dispose(disposing); }
    }
}
