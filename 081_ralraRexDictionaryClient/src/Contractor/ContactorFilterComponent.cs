/*
 * Filter bar for a contractor list. It keeps a name text and a "self" flag in fields, turns them
 * and the deleted and alien-network check boxes into query fragments for the host form, and asks
 * that form to reload. Button clicks, check box changes and Enter all go to OnRefresh, which
 * copies the fields back into the controls through UpdateControls and then calls
 * PluginForm.RefreshForm. The form reads the conditions back through GetValues. The name text and
 * the self flag are kept mutually exclusive, and self wins when both are set.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ReplicationInfo;

namespace ralraRex.Dictionary.Client.Contractor
{
    /// <summary>
    /// Фильтр поставщиков
    /// </summary>
    public partial class ContactorFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Current name text. The text box writes it on every keystroke, but the grid only reloads
        /// on Enter, Refresh or a check box change.
        /// </summary>
        private string filter = string.Empty;
        private bool self = false;

        public ContactorFilterComponent()
        {
            InitializeComponent();
            ActiveControl = teContractorFilter;
        }

        private void ContactorFilterComponent_Load(object sender, EventArgs e)
        {
            // The handler is detached so that setting the initial value does not trigger a refresh
            // of its own. One refresh follows at the end of Load.
            chkShowAlienNetwork.CheckedChanged -= chkShowAlienNetwork_CheckedChanged;
            chkShowAlienNetwork.Checked = ReplicationInfo.IsReplConfigSelfIsCenter();
            chkShowAlienNetwork.CheckedChanged += chkShowAlienNetwork_CheckedChanged;

            chkShowAlienNetwork.Visible = ReplicationInfo.IsUseReplicationNetwork();
            chkShowAlienNetwork.Enabled = ReplicationInfo.IsReplicationNetworkPluginEnabled();
            // If Initialize has not yet supplied a plugin form, this call returns without doing
            // anything.
            OnRefresh();
        }

        #region IPluginComponent Members

        public Control Control
        {
            get { return this; }
        }

        protected MetaComponent metaComponent;
        /// <summary>
        /// Мета компонента
        /// </summary>
        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
            set { metaComponent = value; }
        }
        /// <summary>
        /// Фильтр
        /// </summary>
        public string Filter
        {
            get { return filter; }
            set { filter = value; }
        }
        public bool Self
        {
            get { return self; }
            set { self = value; }
        }
        /// <summary>
        /// Unlike Filter and Self, this has no backing field and reads and writes the check box
        /// directly.
        /// </summary>
        public bool IsShowAlienNetwork
        {
            get { return chkShowAlienNetwork.Checked; }
            set { chkShowAlienNetwork.Checked = value; }
        }

        protected IPluginForm pluginForm;
        public IPluginForm PluginForm
        {
            get { return pluginForm; }
            set { pluginForm = value; }
        }

        #endregion

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Returns two items: a SQL fragment made of " AND ..." clauses, and "1" or "0" for the
        /// alien-network flag.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            var lst = new ArrayList();
            var where = string.Empty;
            if (Self)
            {
                where = " AND C.ID_CONTRACTOR = DBO.FN_CONST_CONTRACTOR_SELF()";
            }
            // A non-empty name replaces the self clause rather than adding to it. Single quotes
            // are doubled, so the name O'Neil becomes " AND C.NAME LIKE '%O''Neil%'".
            if (!IsFilterEmpty)
            {
                where = string.Format(" AND C.NAME LIKE '%{0}%'", Filter.Replace("'", "''"));
            }
            // With the check box unchecked, this clause is appended after either branch above.
            // With no name and no self flag, the fragment is only " AND C.DATE_DELETED IS NULL".
            if (!chkShowDeleted.Checked)
            {
                where += " AND C.DATE_DELETED IS NULL";
            }
            lst.Add(where);
            lst.Add(string.Format("{0}", IsShowAlienNetwork ? 1 : 0));
            return lst;
        }

        #endregion

        #region IPluginComponent Members

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        #endregion

        #region IPluginComponent Members

        /// <summary>
        /// Stores the form and meta data that OnRefresh needs. RefreshData does not reload anything
        /// itself.
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            PluginForm = pluginForm;
            MetaComponent = metaComponent;

            RefreshData(true);
        }

        #endregion

        #region IPluginComponent Members

        public void RefreshData()
        {
            RefreshData(false);
        }

        public void RefreshData(bool reload)
        {
        }

        #endregion

        /// <summary>
        /// Обновить списковую зону
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh();
        }

        /// <summary>
        /// Отрабатывает событие нажати фактически по кнопке обновить вне зависимости каким образом происходит обновление фильтра
        /// </summary>
        private void OnRefresh()
        {
            // In the designer and before a plugin form is assigned, no controls are synced and no
            // reload is asked for.
            if (Utils.IsDesignMode(this)) return;
            if (PluginForm == null)
                return;
            UpdateControls();
            PluginForm.RefreshForm();
        }

        private void UpdateControls()
        {
            // Self is checked first and clears the name, so the following check can only reset
            // Self when Self was already false. When both are set, self wins.
            if (Self)
            {
                Filter = string.Empty;
            }
            if (!IsFilterEmpty)
            {
                Self = false;
            }

            // The handler is detached so that writing the text back does not re-enter TextChanged
            // and recurse into this method.
            teContractorFilter.TextChanged -= teContractorFilter_TextChanged;
            teContractorFilter.Text = Filter ?? string.Empty;
            teContractorFilter.TextChanged += teContractorFilter_TextChanged;

            // The handler is detached so that setting the check box does not fire
            // chkSelf_CheckedChanged, which would start a second refresh.
            chkSelf.CheckedChanged -= chkSelf_CheckedChanged;
            chkSelf.Checked = Self;
            chkSelf.CheckedChanged += chkSelf_CheckedChanged;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            Filter = string.Empty;
            Self = false;

            OnRefresh();
        }

        private void teContractorFilter_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Enter:
                    OnRefresh();
                    // Focus is put back into the text box after the reload, so the user can keep
                    // typing.
                    ActiveControl = teContractorFilter;
                    break;
                case Keys.Down:
                    // Down moves focus to the first grid. The key is marked handled only when that
                    // grid exists, so otherwise the text box processes it normally.
                    if (pluginForm != null && pluginForm.Grid(0) != null)
                    {
                        pluginForm.Grid(0).Activate();
                        e.Handled = true;
                    }
                    break;
            }
        }

        private void chkShowDeleted_CheckedChanged(object sender, EventArgs e)
        {
            OnRefresh();
        }

        private void chkSelf_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking "self" drops any typed name. Unticking it keeps the name as it is.
            Self = chkSelf.Checked;
            if (Self)
            {
                Filter = string.Empty;
            }

            OnRefresh();
        }

        private void teContractorFilter_TextChanged(object sender, EventArgs e)
        {
            // Typing a non-blank name clears the self flag. The new filter is only applied at the
            // next refresh.
            Filter = teContractorFilter.Text;
            if (Self && !IsFilterEmpty)
            {
                Self = false;
            }

            UpdateControls();
        }

        /// <summary>
        /// Whitespace-only text counts as empty, so "   " adds no name clause to GetValues.
        /// </summary>
        protected bool IsFilterEmpty
        {
            get { return string.IsNullOrEmpty((Filter ?? string.Empty).Trim()); }
        }

        private void chkShowAlienNetwork_CheckedChanged(object sender, EventArgs e)
        {
            OnRefresh();
        }

        /// <summary>
        /// This filter never asks the form to use a minimum date.
        /// </summary>
        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
