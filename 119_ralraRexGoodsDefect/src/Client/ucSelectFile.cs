/*
 * A path text box paired with a browse button, laid out in code so the button hugs the right edge
 * and the box fills the rest. Text reads and writes the inner box directly, and every change to
 * that box raises ValueChanged with the control as sender. Clicking the button either hands the
 * whole choice to a SelectFile subscriber or opens a file dialog filtered by FileMask. The dialog
 * is seeded from the current path when that file exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Поле ввода пути к файлу с кнопкой выбора. Кнопка открывает диалог выбора файла по маске
    /// FileMask, а если на форме подписан SelectFile — отдаёт выбор ему (например, редактору
    /// текста запроса). ValueChanged — при каждом изменении текста.
    /// </summary>
    public class ucSelectFile : UserControl
    {
        private TextBox tbFile;
        private Button bSelect;
        /// <summary>
        /// By default the dialog shows all files; the setter turns null into an empty filter
        /// string.
        /// </summary>
        private string fileMask = "Все файлы|*.*";

        public event EventHandler ValueChanged;
        public event EventHandler SelectFile;

        public ucSelectFile()
        {
            tbFile = new TextBox();
            bSelect = new Button();
            SuspendLayout();

            tbFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbFile.Location = new Point(0, 0);
            tbFile.Name = "tbFile";
            tbFile.Size = new Size(120, 20);
            tbFile.TabIndex = 0;
            tbFile.TextChanged += tbFile_TextChanged;

            bSelect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bSelect.Location = new Point(123, 0);
            bSelect.Name = "bSelect";
            bSelect.Size = new Size(27, 20);
            bSelect.TabIndex = 1;
            bSelect.Text = "...";
            bSelect.Click += bSelect_Click;

            Controls.Add(tbFile);
            Controls.Add(bSelect);
            Name = "ucSelectFile";
            Size = new Size(150, 20);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Фильтр диалога выбора файла ("Описание|*.ext|...").
        /// </summary>
        public string FileMask
        {
            get { return fileMask; }
            set { fileMask = value ?? string.Empty; }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return tbFile.AutoCompleteMode; }
            set { tbFile.AutoCompleteMode = value; }
        }

        public AutoCompleteSource AutoCompleteSource
        {
            get { return tbFile.AutoCompleteSource; }
            set { tbFile.AutoCompleteSource = value; }
        }

        /// <summary>
        /// These attributes put Text back into the designer's property grid and its serialization,
        /// which UserControl hides by default, so a path set at design time is kept in the form's
        /// code.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return tbFile.Text; }
            set { tbFile.Text = value; }
        }

        /// <summary>
        /// Positions are recomputed on every layout pass. The button is pinned to the right edge,
        /// and the box takes the width to its left minus a 3-pixel gap; at a width of 150 the
        /// button starts at 123 and the box is 120 wide. Math.Max keeps a very narrow control from
        /// giving the box a negative width.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            bSelect.Left = Width - bSelect.Width;
            tbFile.Width = Math.Max(0, bSelect.Left - 3);
        }

        private void tbFile_TextChanged(object sender, EventArgs e)
        {
            // The event is re-raised with this control as sender, so handlers see the ucSelectFile
            // and not the inner box.
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        private void bSelect_Click(object sender, EventArgs e)
        {
            // A SelectFile subscriber replaces the dialog entirely, and the text is not changed
            // here, so setting Text to a picked path is left to the handler.
            if (SelectFile != null)
            {
                SelectFile(this, e);
                return;
            }

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = FileMask;
                dlg.CheckFileExists = true;
                // The dialog opens in the current file's folder only when Text names an existing
                // file. GetFullPath resolves a relative path against the current directory before
                // the folder is taken.
                if (File.Exists(Text))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(Text));
                    dlg.FileName = Path.GetFileName(Text);
                }
                // Only an OK result writes the chosen path back, and that write raises
                // ValueChanged through the inner box.
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                    Text = dlg.FileName;
            }
        }
    }
}
