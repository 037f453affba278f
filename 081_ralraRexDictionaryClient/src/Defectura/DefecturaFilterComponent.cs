/*
 * Filter bar for the defectura list, with a pharmacy (contractor) picker, a store picker and a
 * show-deleted check box. Any change in the three controls calls RefreshForm on the plugin form
 * given to Initialize, and the list then reads the filter through GetValues. Before Initialize
 * runs, changes refresh nothing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Defectura
{
    /// <summary>
    /// Фильтр дефектуры: склад, контрагент (аптека) и показ удалённых позиций. Значения фильтра
    /// списка - в этом порядке: склад, контрагент (не выбран - NULL), показывать удалённые (1/0).
    /// Действия удаления и восстановления берут отсюда склад, контрагента и признак показа.
    /// </summary>
    public class DefecturaFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private readonly MetaPluginDictionarySelectControl ucStore = new MetaPluginDictionarySelectControl();
        private readonly MetaPluginDictionarySelectControl ucContractor = new MetaPluginDictionarySelectControl();
        private readonly CheckBox chkShowDeleted = new CheckBox();
        /// <summary>
        /// Null until Initialize runs; OnChanged checks it, so changes made before that are
        /// ignored.
        /// </summary>
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public DefecturaFilterComponent()
        {
            // The pharmacy picker sits left of the store picker on screen, although GetValues
            // returns the store first.
            ucContractor.PluginMnemocode = "CONTRACTOR";
            ucContractor.Location = new Point(80, 3);
            ucContractor.Size = new Size(250, 20);
            ucStore.PluginMnemocode = "STORE";
            ucStore.Location = new Point(390, 3);
            ucStore.Size = new Size(250, 20);
            chkShowDeleted.Text = "Показывать удаленные";
            chkShowDeleted.AutoSize = true;
            chkShowDeleted.Location = new Point(650, 4);
            Controls.Add(new Label { Text = "Аптека:", AutoSize = true, Location = new Point(3, 6) });
            Controls.Add(ucContractor);
            Controls.Add(new Label { Text = "Склад:", AutoSize = true, Location = new Point(340, 6) });
            Controls.Add(ucStore);
            Controls.Add(chkShowDeleted);
            Size = new Size(820, 26);
            // All three controls share one handler, so each single change causes a full refresh.
            ucContractor.ValueChanged += OnChanged;
            ucStore.ValueChanged += OnChanged;
            chkShowDeleted.CheckedChanged += OnChanged;
        }

        /// <summary>
        /// GetValues treats an Id of 0 as no store and sends DBNull instead.
        /// </summary>
        public long IdStore
        {
            get { return ucStore.Id; }
            set { ucStore.Id = value; }
        }

        public long IdContractor
        {
            get { return ucContractor.Id; }
            set { ucContractor.Id = value; }
        }

        public bool ShowDeleted
        {
            get { return chkShowDeleted.Checked; }
            set { chkShowDeleted.Checked = value; }
        }

        private void OnChanged(object sender, EventArgs e)
        {
            if (pluginForm != null)
                pluginForm.RefreshForm();
        }

        /// <summary>
        /// The component itself is the control the host places on the form.
        /// </summary>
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

        /// <summary>
        /// Must be called before changes can refresh the list; also stores the metadata that
        /// MetaComponent returns.
        /// </summary>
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

        /// <summary>
        /// For example, store 12, no pharmacy and the box checked give [12, DBNull.Value, 1]. The
        /// flag goes out as 1 or 0, not as a boolean.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            return new ArrayList
            {
                IdStore == 0 ? (object)DBNull.Value : IdStore,
                IdContractor == 0 ? (object)DBNull.Value : IdContractor,
                ShowDeleted ? 1 : 0
            };
        }
    }
}
