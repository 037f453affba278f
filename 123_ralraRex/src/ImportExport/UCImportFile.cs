/*
 * Lets the user pick an .xls import file through an open-file dialog and shows the chosen path in
 * a read-only text box. It remembers the last path in the registry under a key built from the
 * control's Name. The path is loaded in the constructor and again on Load, and saved when the
 * parent form closes.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportExport
{
    public partial class UCImportFile : UserControl
    {
        public UCImportFile()
        {
            InitializeComponent();

            // At this point Name is still "UCImportFile" from InitializeComponent, giving the key
            // "UCImportFile_IMP_FILE"; Load rereads the path with the host's final Name.
            textFileName.Text = ralraRex.MetaData.Core.Utils.RegistryLoad(KeyName, null);
        }

        private string KeyName
        {
            get { return string.Format("{0}_IMP_FILE", this.Name); }
        }

        private void form_Closed(object sender, EventArgs e)
        {
            ralraRex.MetaData.Core.Utils.RegistrySave(this.KeyName, textFileName.Text);
        }

        public string Caption
        {
            get { return labelCaption.Text; }
            set{ labelCaption.Text=value;}
        }

        public string FileName
        {
            get { return textFileName.Text; }
            set { textFileName.Text = value; }
        }

        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Выберите файл для импорта";
                dialog.CheckFileExists = true;
                dialog.DefaultExt = "*.xls";
                dialog.Filter = "*.xls|*.xls";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textFileName.Text = dialog.FileName;
                }
            }
        }

        private void UCImportFile_Load(object sender, EventArgs e)
        {
            textFileName.Text = ralraRex.MetaData.Core.Utils.RegistryLoad(KeyName, null);

            // The save handler is attached only when the direct parent is a Form, so a control
            // placed inside a panel never stores its path.
            Form form = this.Parent as Form;
            if (form != null)
                form.Closed += new EventHandler(this.form_Closed);
        }
    }
}
