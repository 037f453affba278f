/*
 * Shows the undeleted contractor groups as a checked list and turns the ticked groups into a
 * filter value for a plugin form. Initialize stores the form and its metadata, reads the XML
 * parameters and loads the list, ticking each group whose ID appears in the comma-separated filter
 * string. Setting Filter later re-ticks the items already loaded, and GetValues joins the ticked
 * IDs back into one comma-separated string. The refresh button asks the owning form to reload
 * itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.Contractor
{
    /// <summary>
    /// Фильтр на основе компонента интерфейса
    /// </summary>
    public partial class ContactorGroupFilterComponent : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        #region Fields

        /// <summary>
        /// Metadata description of jour component
        /// </summary>
        private MetaComponent metaComponent;

        /// <summary>
        /// Inner plugin's form
        /// </summary>
        private IPluginForm pluginForm;

        /// <summary>
        /// Filter string
        /// </summary>
        private string filter;
        #endregion

        /// <summary>
        /// ctor
        /// </summary>
        public ContactorGroupFilterComponent()
        {
            // The list stays empty until RefreshData(true) runs from Initialize.
            this.InitializeComponent();
        }

        #region IPluginComponent Members

        /// <summary>
        /// Control
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Jour's description in MetaData module
        /// </summary>
        public MetaComponent MetaComponent
        {
            get {return this.metaComponent; }
            set { this.metaComponent = value; }
        }

        /// <summary>
        /// Inner plugin's form
        /// </summary>
        public IPluginForm PluginForm
        {
            get { return this.pluginForm; }
            set { this.pluginForm = value; }
        }
        #endregion

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Filter string
        /// </summary>
        public string Filter
        {
            set
            {
                // The string is stored before UpdateFilter runs because IsInFilter reads the
                // field, and it stays stored for groups that a later reload adds.
                this.filter = value;
                this.UpdateFilter();
            }
        }
        #endregion

        #region Filter

        /// <summary>
        /// Изменяет фильтр
        /// </summary>
        private void UpdateFilter()
        {
            // Only the check marks of items already in the list change; before the first load the
            // loop does nothing, and the stored filter is applied as items are added.
            for (int i = 0; i < this.lbContractorGroups.Items.Count; i++)
                this.lbContractorGroups.SetItemChecked(i, 
                    this.IsInFilter((CONTRACTOR_GROUP)this.lbContractorGroups.Items[i]));
        }

        /// <summary>
        /// IDataSourceFilterValues.GetValues()
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // IDs are appended with a comma between them, so ticked groups 3 and 7 give "3,7", and
            // with nothing ticked the value is an empty string.
            string contractorGroup = "";

            // The cast holds because RefreshData adds only CONTRACTOR_GROUP objects to the list.
            foreach (CONTRACTOR_GROUP group in this.lbContractorGroups.CheckedItems)
            {
                if (contractorGroup != "")
                    contractorGroup += ",";

                contractorGroup += group.ID_CONTRACTOR_GROUP.ToString();
            }

            // The result always holds exactly one string, whatever number of groups is ticked.
            return new ArrayList(new string[] { contractorGroup });
        }
        #endregion

        #region IDataSourceFilterComponent members

        /// <summary>
        /// For inner use only
        /// </summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// IDataSourceFilterValues.Initialize()
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.PluginForm = pluginForm;
            this.MetaComponent = metaComponent;

            // metaComponent must not be null here, since its MetaNetType is read; parameters are
            // read before the list is loaded.
            this.Deserialize(this.MetaComponent.MetaNetType.XmlParameter);
            // Passing true forces the list to be rebuilt from the server.
            this.RefreshData(true);
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        public void RefreshData()
        {
            // With reload false the other overload leaves the list as it is.
            this.RefreshData(false);
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        public void RefreshData(bool reload)
        {
            if (reload)
            {
                // Clearing first keeps a reload from listing groups twice.
                this.lbContractorGroups.Items.Clear();

                CONTRACTOR_GROUP_BL groupBL = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));
                // Only groups whose date_deleted is null are listed.
                ArrayList groupList = groupBL.List("date_deleted is null");

                // A null result leaves the list empty after the clear above.
                if (groupList != null)
                    foreach (CONTRACTOR_GROUP group in groupList)
                        this.lbContractorGroups.Items.Add(group, this.IsInFilter(group));
            }
        }
        #endregion

        #region IsInFilter

        /// <summary>
        /// Определяет вхождение группы в фильтр
        /// </summary>
        /// <param name="group">Группа</param>
        /// <returns>true - вхождение</returns>
        private bool IsInFilter(CONTRACTOR_GROUP group)
        {
            // With no filter set, no group is ticked.
            if (this.filter == null)
                return false;

            string groupStr = group.ID_CONTRACTOR_GROUP.ToString();

            // Each comma-separated part is trimmed and compared as text with the ID, so a filter
            // of "3, 7" ticks groups 3 and 7, while "03" does not match group 3.
            return Array.Exists(this.filter.Split(','), s => s.Trim() == groupStr);
        }
        #endregion

        #region Parameters

        /// <summary>
        /// Сериализует параметры
        /// </summary>
        private string Serialize()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Writes a root element with a single Width child holding the control's current width.
            System.Xml.XmlNode root = Utils.AddNode(doc, "ContracterGroupFilter", null);

            Utils.AddNode(root, "Width", this.Width);

            return doc.InnerXml;
        }

        /// <summary>
        /// Десериализует параметры
        /// </summary>
        private void Deserialize(string xml)
        {
            // Malformed XML is logged rather than thrown, so Initialize still goes on to load the
            // list.
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null or empty parameter string skips parsing.
                if (!string.IsNullOrEmpty(xml))
                {
                    doc.LoadXml(xml);
                    System.Xml.XmlNode root = doc.SelectSingleNode("ContracterGroupFilter");
                }
            }
            catch (Exception e)
            {
                Logger.ErrorException(e);
            }
        }

        /// <summary>
        /// Обновляет параметры
        /// </summary>
        private void UpdateParameters(FilterComponentParams parameters)
        {
        }

        /// <summary>
        /// Считывает параметры
        /// </summary>
        private FilterComponentParams GetParameters()
        {
            FilterComponentParams parameters = new FilterComponentParams();

            return parameters;
        }

        /// <summary>
        /// Обновление формы
        /// </summary>
        private void OnRefresh(object sender, EventArgs e)
        {
            // Nothing happens if no form has been assigned through Initialize or PluginForm.
            if (this.PluginForm != null)
                this.PluginForm.RefreshForm();
        }

        /// <summary>
        /// Использовать минимальную дату диапазона
        /// </summary>
        public bool UseMinDate
        {
            // This filter always reports false.
            get { return false; }
        }
        #endregion
    }
}
