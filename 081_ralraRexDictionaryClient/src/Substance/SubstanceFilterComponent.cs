/*
 * Filter bar with one checkbox that controls whether deleted substances are listed. Toggling it
 * asks the host plugin form, which is supplied through Initialize, to refresh. The refreshed list
 * then reads the checkbox state through GetValues as a single integer. EditParameters and
 * RefreshData do nothing, so the checkbox is the only filter state.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Substance
{
    /// <summary>
    /// Фильтр справочника действующих веществ: показывать ли удалённые. Список получает признак
    /// первым (единственным) значением фильтра: 1 - с удалёнными, 0 - без них.
    /// </summary>
    public class SubstanceFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private readonly CheckBox chkShowDeleted = new CheckBox();
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public SubstanceFilterComponent()
        {
            chkShowDeleted.Text = "Показывать удаленные";
            chkShowDeleted.AutoSize = true;
            chkShowDeleted.Location = new Point(3, 4);
            // No refresh happens until Initialize has supplied the plugin form.
            chkShowDeleted.CheckedChanged += (s, e) => { if (pluginForm != null) pluginForm.RefreshForm(); };
            Controls.Add(chkShowDeleted);
            Size = new Size(400, 26);
        }

        /// <summary>
        /// Показываются ли удалённые вещества.
        /// </summary>
        public bool isChecked()
        {
            return chkShowDeleted.Checked;
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The state is sent as an int, not a bool: checked gives [1] and unchecked gives [0];
            // the metaFilter argument is ignored.
            return new ArrayList { isChecked() ? 1 : 0 };
        }
    }
}
