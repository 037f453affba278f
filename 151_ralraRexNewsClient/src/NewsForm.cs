/*
 * Edits a news item held in a Server.NEWS object. Object2Control loads the header, dates, content
 * and two audience selections into the form: pharmacies are kept by id and roles by code.
 * Control2Object writes the form back into the object, and ValidateObject checks it, possibly
 * widening the audience after asking the user. The radio buttons switch each multi-select list on
 * or off. The load button puts an .mht file into the viewer as Base64 text.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using System.IO;
using ralraRex.MetaData.Client;

namespace ralraRex.News.Client
{
    public partial class NewsForm : BaseForm, IBaseFormMethods
    {
        public NewsForm()
            : base()
        {
            InitializeComponent();
        }

        #region IBaseFormMethods Members

        public void Control2Object(IBusinessObject editObject)
        {
            // The as-cast expects a Server.NEWS and yields null for any other object type.
            Server.NEWS _object = editObject as Server.NEWS;
            _object.HEADER = textBoxHeader.Text; 
            _object.CONTENT = newsViewer1.Content;
            _object.DATE = dateTimePickerDate.Value;
            // Converting to a short date string and back drops the time of day, so DATE_FROM
            // always starts at midnight.
            _object.DATE_FROM = Convert.ToDateTime(dateTimePickerFrom.Value.ToShortDateString());
            // Stores the last second of the chosen day to make the whole end day inclusive.
            // Example: 5 March 14:30 becomes 6 March 00:00, then 5 March 23:59:59.
            _object.DATE_TO = Convert.ToDateTime(dateTimePickerTo.Value.AddDays(1).ToShortDateString()).AddSeconds(-1);
            _object.FOR_ALL_CONTRACTORS = radioButtonAllEnterprise.Checked;
            // Clearing before refilling keeps items removed in the form from staying in the
            // object, and stops repeated calls from adding duplicates.
            _object.Contractors.Clear();
            foreach (DataRowItem item in ucPluginMultiSelectDrugstores.Items)
            {
                _object.Contractors.Add(item.Id);
            }
            _object.FOR_ALL_ROLES = radioButtonAllRoles.Checked;
            _object.Roles.Clear();
            foreach (DataRowItem item in ucPluginMultiSelectRoles.Items)
            {
                _object.Roles.Add(item.Code);
            }
        }

        public string DocumentType
        {
            get { return "Новость"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            Server.NEWS _object = editObject as Server.NEWS;
            textBoxHeader.Text = _object.HEADER;
            newsViewer1.Content = _object.CONTENT;
            dateTimePickerDate.Value = _object.DATE;
            dateTimePickerFrom.Value = _object.DATE_FROM;
            dateTimePickerTo.Value = _object.DATE_TO;
            // Checking either radio button raises CheckedChanged, which enables or disables the
            // pharmacy list to match.
            if (_object.FOR_ALL_CONTRACTORS)
            {
                radioButtonAllEnterprise.Checked = true;
            }
            else
            {
                radioButtonCheckedEnterprise.Checked = true;
            }
            ucPluginMultiSelectDrugstores.SetPluginControl("DRUGSTORES");
            // The list is cleared before the ids are added, so it shows only this object's
            // contractors.
            ucPluginMultiSelectDrugstores.Items.Clear();
            foreach (long id in _object.Contractors)
            {
                ucPluginMultiSelectDrugstores.AddItem(id);
            }
            if (_object.FOR_ALL_ROLES)
            {
                radioButtonAllRoles.Checked = true;
            }
            else
            {
                radioButtonCheckedRoles.Checked = true;
            }
            ucPluginMultiSelectRoles.SetPluginControl("ROLES");
            ucPluginMultiSelectRoles.Items.Clear();
            // Roles are added back by code, the same key Control2Object stores them under.
            foreach (string code in _object.Roles)
            {
                ucPluginMultiSelectRoles.AddItem(code);
            }
        }

        public void SetControlsState(bool canModify)
        {
            textBoxHeader.ReadOnly = !canModify;
            dateTimePickerDate.Enabled = canModify;
            dateTimePickerFrom.Enabled = canModify;
            dateTimePickerTo.Enabled = canModify;
            buttonLoadFile.Enabled = canModify;
            groupBoxEnterprise.Enabled = canModify;
            groupBoxRoles.Enabled = canModify;
            // Whether the pharmacy group is shown depends only on the controller's
            // IsReplicationCenter flag, not on canModify. The cast requires _controller to be a
            // NewsController.
            groupBoxEnterprise.Visible = ((NewsController)_controller).IsReplicationCenter;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            Server.NEWS _object = editObject as Server.NEWS;
            // Checks run in order. The first one that fails shows its message and returns false.
            if (_object.DATE_TO < _object.DATE_FROM)
            {
                MessageBox.Show("Дата окончания актуальности меньше даты начала актуальности.");
                return false;
            }
            // Only an empty header is rejected here; a null header passes this check.
            if (_object.HEADER == "")
            {
                MessageBox.Show("Не указан заголовок новости.");
                return false;
            }
            if (_object.CONTENT == "" || _object.CONTENT == null)
            {
                MessageBox.Show("Файл новости не загружен.");
                return false;
            }
            if (!_object.FOR_ALL_CONTRACTORS && _object.Contractors.Count == 0)
            {
                // No is the default button. Yes changes the object itself to target all pharmacies
                // and validation goes on; No rejects the save.
                DialogResult boxRes = MessageBox.Show("Не выбраны аптечные учреждения, для сотрудников которых будет актуальна новость. Вы хотите, чтобы новость относилась ко всем аптекам?", "Не выбраны аптеки", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                switch (boxRes)
                {
                    case DialogResult.Yes:
                        _object.FOR_ALL_CONTRACTORS = true;
                        break;
                    case DialogResult.No:
                        return false;
                }
            }
            if (!_object.FOR_ALL_ROLES && _object.Roles.Count == 0)
            {
                // Works the same way as the pharmacy prompt, but for roles.
                DialogResult boxRes = MessageBox.Show("Не выбраны роли пользователей в F3 TAIL, для которых будет актуальна новость. Вы хотите, чтобы новость относилась ко всем пользователям?", "Не выбраны роли пользователей", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                switch (boxRes)
                {
                    case DialogResult.Yes:
                        _object.FOR_ALL_ROLES = true;
                        break;
                    case DialogResult.No:
                        return false;
                }
            }
            return true;
        }

        #endregion

        private void buttonLoadFile_Click(object sender, EventArgs e)
        {
            if (openFileDialogMht.ShowDialog() == DialogResult.OK)
            {
                // Получили файл-MHT. Запихнуть в строку. Засунуть в *вьювер
                string fileContent = null;
                // Reads the whole file into memory and Base64-encodes it; the viewer and the
                // object keep the content in that form.
                using (var fs = new FileStream(openFileDialogMht.FileName, FileMode.Open, FileAccess.Read))
                {
                    var bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    fileContent = Convert.ToBase64String(bytes);
                    fs.Close();
                }
                newsViewer1.Content = fileContent;
            }
        }

        private void radioButtonEnterprise_CheckedChanged(object sender, EventArgs e)
        {
            // The handler runs for both buttons in the group, and the list is enabled only while
            // "selected pharmacies" is checked.
            ucPluginMultiSelectDrugstores.Enabled = radioButtonCheckedEnterprise.Checked;
        }

        private void radioButtonRoles_CheckedChanged(object sender, EventArgs e)
        {
            ucPluginMultiSelectRoles.Enabled = radioButtonCheckedRoles.Checked;
        }
    }
}
