/*
 * Shows one bind setting as a label plus a drop-down of the binds stored for its dictionary type.
 * Init must run first: it remembers the setting, lists a blank entry and then every bind, and
 * preselects the bind whose ID equals the setting's Id. SelectedSetting reads the choice back by
 * writing the chosen bind's ID into that same setting object.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Выбор привязки кодов (EXT_REF_SYSTEM_BINDS) для одного вида привязки модуля выгрузки.
    /// Без выбранной привязки SelectedSetting пуст.
    /// </summary>
    public class ucBindsSelect : UserControl
    {
        private readonly Label lDescription = new Label { Left = 3, Top = 6, AutoSize = true };
        private readonly ComboBox cbBinds = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ExportBindSetting setting;

        public ucBindsSelect()
        {
            Height = 30;
            cbBinds.SetBounds(160, 3, 260, 21);
            Controls.Add(lDescription);
            Controls.Add(cbBinds);
        }

        public void Init(ExportBindSetting setting)
        {
            this.setting = setting;
            lDescription.Text = setting.Description;
            cbBinds.Items.Clear();
            // The blank string at index 0 is the "no bind" choice. It is not an
            // EXT_REF_SYSTEM_BINDS, so SelectedSetting returns null for it.
            cbBinds.Items.Add(string.Empty);
            cbBinds.SelectedIndex = 0;
            List<EXT_REF_SYSTEM_BINDS> binds = new EXT_REF_SYSTEM_BINDS_BL().GetList(setting.DictType);
            foreach (EXT_REF_SYSTEM_BINDS bind in binds)
            {
                cbBinds.Items.Add(bind);
                // If the stored Id matches no bind, the blank entry stays selected.
                if (bind.ID_EXT_REF_SYSTEM_BINDS == setting.Id)
                    cbBinds.SelectedItem = bind;
            }
        }

        public ExportBindSetting SelectedSetting
        {
            get
            {
                EXT_REF_SYSTEM_BINDS bind = cbBinds.SelectedItem as EXT_REF_SYSTEM_BINDS;
                // Null before Init or while the blank entry is chosen; otherwise the getter
                // changes Id on the object the caller passed to Init, so reading it has a side
                // effect.
                if (setting == null || bind == null)
                    return null;
                setting.Id = bind.ID_EXT_REF_SYSTEM_BINDS;
                return setting;
            }
        }
    }
}
