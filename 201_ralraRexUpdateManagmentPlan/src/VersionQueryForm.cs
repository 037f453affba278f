/*
 * Shows a fixed-size dialog where the user picks whether a version is shown in the pharmacy names,
 * where it goes, and a sort direction. Each radio button's Click handler writes _Version and
 * _OrderBy directly, so the values always reflect the last click and are never read back from the
 * controls. The sort group is enabled only while a start or end placement is chosen. OK just
 * closes the form, and the caller then reads the Version and OrderBy properties.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace ralraRex.UpdateManagmentPlan
{
    class VersionQueryForm : Form
    {
        GroupBox gBoxHowTo;
        GroupBox gBoxSort;

        RadioButton radioButtonOldLogic;
        RadioButton radioButtonStartVersion;
        RadioButton radioButtonEndVersion;

        RadioButton radioButtonASC;
        RadioButton radioButtonDESC;

        Button btnOK;

        /// <summary>
        /// Both fields hold text already wrapped in single quotes; "' '" is what the constructor
        /// and the old-logic choice store.
        /// </summary>
        string _Version;
        string _OrderBy;

        public VersionQueryForm()
        {
            Width = 490;
            Height = 400;
            MinimizeBox = false;
            MaximizeBox = false;

            AutoSize = false;

            Text = "Выберите способ отображения версий";
            FormBorderStyle = FormBorderStyle.FixedDialog;

            gBoxHowTo = new GroupBox();
            gBoxHowTo.Font = new Font("Times New Roman", 14);
            gBoxHowTo.Text = "Как выводить версию ?";
            gBoxHowTo.Location = new Point(20, 20);
            gBoxHowTo.Width = 400;
            gBoxHowTo.Height = 180;
            Controls.Add(gBoxHowTo);

            radioButtonOldLogic = new RadioButton();
            radioButtonOldLogic.Text = "Не выводить версию (Прежняя логика)";
            radioButtonOldLogic.Location = new Point(10, 20);
            radioButtonOldLogic.Size = new Size(380, 40);
            gBoxHowTo.Controls.Add(radioButtonOldLogic);
            // This is the starting choice, and the defaults assigned at the end of the constructor
            // match it.
            radioButtonOldLogic.Select();
            radioButtonOldLogic.Click += new EventHandler(RadionButton_OldLogic_OnClick);

            radioButtonStartVersion = new RadioButton();
            radioButtonStartVersion.Text = "Выводить версию в начале названия аптек";
            radioButtonStartVersion.Location = new Point(10, 60);
            radioButtonStartVersion.AutoSize = true;
            gBoxHowTo.Controls.Add(radioButtonStartVersion);
            radioButtonStartVersion.Click += new EventHandler(RadionButton_StartVersion_OnClick);

            radioButtonEndVersion = new RadioButton();
            radioButtonEndVersion.Text = "Выводить версию в конце названия аптек";
            radioButtonEndVersion.Location = new Point(10, 90);
            radioButtonEndVersion.AutoSize = true;
            gBoxHowTo.Controls.Add(radioButtonEndVersion);
            radioButtonEndVersion.Click += new EventHandler(RadionButton_EndVersion_OnClick);


            gBoxSort = new GroupBox();
            gBoxSort.Text = "Сортировка:";
            gBoxSort.Location = new Point(20, 220);
            gBoxSort.Width = 200;
            gBoxSort.Height = 80;
            // Stays disabled until a start or end placement is clicked, because the old-logic
            // choice stores no real ordering.
            gBoxSort.Enabled = false;
            Controls.Add(gBoxSort);

            radioButtonASC = new RadioButton();
            radioButtonASC.Text = "(По возрастанию) А..Я";
            radioButtonASC.Location = new Point(10, 20);
            radioButtonASC.AutoSize = true;
            gBoxSort.Controls.Add(radioButtonASC);
            radioButtonASC.Select();
            radioButtonASC.Click += new EventHandler(RadionButton_ASC_OnClick);

            radioButtonDESC = new RadioButton();
            radioButtonDESC.Text = "(По убыванию) Я..А";
            radioButtonDESC.Location = new Point(10, 40);
            radioButtonDESC.AutoSize = true;
            gBoxSort.Controls.Add(radioButtonDESC);
            radioButtonDESC.Click += new EventHandler(RadionButton_DESC_OnClick);

            btnOK = new Button();
            btnOK.Text = "ОК";
            btnOK.Location = new Point(200, 330);
            btnOK.Click += new EventHandler(ButtonOK_OnClick);
            this.Controls.Add(btnOK);

            // These are the same values that RadionButton_OldLogic_OnClick stores, so closing
            // without any click gives the old-logic result.
            _Version = "' '";
            _OrderBy = "' '";
        }

        /// <summary>
        /// Only closes the form; the results were already stored by the click handlers.
        /// </summary>
        public void ButtonOK_OnClick(object sender, EventArgs e)
        {
            this.Close();
        }

        public void RadionButton_OldLogic_OnClick(object sender, EventArgs e)
        {
            // Resets both values and disables sorting, so an earlier ASC or DESC pick does not
            // carry over.
            gBoxSort.Enabled = false;
            _Version = "' '";
            _OrderBy = "' '";
        }

        public void RadionButton_StartVersion_OnClick(object sender, EventArgs e)
        {
            gBoxSort.Enabled = true;
            _Version = "'START'";
            _OrderBy = "'ORDER BY NAME ASC'";
            // Choosing a placement always resets ordering to ascending and re-checks ASC so the
            // button matches _OrderBy. For example, clicking DESC and then End gives 'END' with
            // 'ORDER BY NAME ASC'.
            radioButtonASC.Checked = true;
        }

        public void RadionButton_EndVersion_OnClick(object sender, EventArgs e)
        {
            gBoxSort.Enabled = true;
            _Version = "'END'";
            _OrderBy = "'ORDER BY NAME ASC'";
            radioButtonASC.Checked = true;
        }

        public void RadionButton_ASC_OnClick(object sender, EventArgs e)
        {
            // Changes only the ordering; _Version keeps the placement from the last start or end
            // click.
            _OrderBy = "'ORDER BY NAME ASC'";
        }

        public void RadionButton_DESC_OnClick(object sender, EventArgs e)
        {
            _OrderBy = "'ORDER BY NAME DESC'";
        }

        /// <summary>
        /// Returns "' '", "'START'" or "'END'", with the single quotes included.
        /// </summary>
        public String Version
        {
            get { return _Version; }
        }

        /// <summary>
        /// Returns "' '", or 'ORDER BY NAME ASC' or 'ORDER BY NAME DESC' wrapped in single quotes.
        /// </summary>
        public String OrderBy
        {
            get { return _OrderBy; }
        }

    }
}
