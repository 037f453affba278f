/*
 * A journal filter for a plugin form, with two SwitchFilterHost areas: a first row docked at the
 * top and an expandable area filling the rest. Filters go into either area by ChildFilterLocation.
 * Their WHERE texts are joined with AND; RefreshData passes the result to every grid of the form
 * as @WHERE, and GetValues returns it. Any change in either area asks the form to refresh, when
 * the form is a PluginFormView. Until Initialize supplies the form, RefreshData does nothing and
 * getGridView returns null.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.ComboFilter
{
    /// <summary>
    /// Составной фильтр журнала (компонент формы плагина): условия первого ряда и раскрываемые
    /// условия (SwitchFilterHost); их WHERE уходит таблице формы параметром @WHERE (и отдаётся
    /// через IDataSourceFilterValues), каждое изменение обновляет журнал.
    /// </summary>
    public class ComboFilter : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        public const string WhereParameterName = "@WHERE";

        private readonly SwitchFilterHost firstLevel;
        private readonly SwitchFilterHost subfilters;
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public ComboFilter()
        {
            firstLevel = new SwitchFilterHost { Dock = DockStyle.Top, Height = 60 };
            subfilters = new SwitchFilterHost { Dock = DockStyle.Fill };
            // The Fill host is added before the Top host, so that docking puts the first row at
            // the top and lets the expandable area take what remains.
            Controls.Add(subfilters);
            Controls.Add(firstLevel);
            Height = 160;
            Dock = DockStyle.Top;
            // Every change of a condition in either area refreshes the journal at once.
            firstLevel.FilterChanged += delegate { RefreshForm(); };
            subfilters.FilterChanged += delegate { RefreshForm(); };
        }

        public void AddFilter(ChildFilterLocation location, string name, Filter filter)
        {
            (location == ChildFilterLocation.FirstLevel ? firstLevel : subfilters).AddFilter(name, filter);
        }

        public void AddMultiSelectFilter(ChildFilterLocation location, string name, string mnemocode, string fieldName)
        {
            // Selects by plain field value, not by GUID.
            AddMultiSelectFilter(location, name, mnemocode, fieldName, false);
        }

        public void AddMultiSelectFilter(ChildFilterLocation location, string name, string mnemocode, string fieldName, bool useGuid)
        {
            // The caption of the new filter is the name it is added under.
            AddFilter(location, name, new MultiSelectFilter { Caption = name, Mnemocode = mnemocode, FieldName = fieldName, UseGuid = useGuid });
        }

        public void AddSingleSelectFilter(ChildFilterLocation location, string name, string mnemocode, string fieldName, bool useGuid)
        {
            AddFilter(location, name, new SingleSelectFilter { Caption = name, Mnemocode = mnemocode, FieldName = fieldName, UseGuid = useGuid });
        }

        /// <summary>Показаны условия первого ряда.</summary>
        public bool GridFilterHostVisible
        {
            get { return firstLevel.Visible; }
            set { firstLevel.Visible = value; }
        }

        /// <summary>Показаны раскрываемые условия.</summary>
        public bool SwitchFilterHostVisible
        {
            get { return subfilters.Visible; }
            set { subfilters.Visible = value; }
        }

        public string WhereSection
        {
            get
            {
                string first = firstLevel.WhereSection;
                string sub = subfilters.WhereSection;
                // Joins the two parts only when both have text: "A=1" and "B=2" give "A=1 AND
                // B=2"; "A=1" with an empty second part gives "A=1". When the first part is empty,
                // the second is returned as is, which may itself be empty or null.
                if (string.IsNullOrEmpty(first))
                    return sub;
                return string.IsNullOrEmpty(sub) ? first : first + " AND " + sub;
            }
        }

        protected IPluginForm PluginForm
        {
            get { return pluginForm; }
        }

        /// <summary>Представление таблицы журнала.</summary>
        protected GridView getGridView()
        {
            // Only the form's first grid counts, and only when it is a GridController; otherwise
            // the result is null.
            GridController grid = pluginForm == null ? null : pluginForm.Grid(0) as GridController;
            return grid == null ? null : grid.GridView;
        }

        private void RefreshForm()
        {
            // Forms of any other kind are not refreshed.
            PluginFormView view = pluginForm as PluginFormView;
            if (view != null)
                view.RefreshForm();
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

        /// <summary>У фильтра нет параметров в метаданных.</summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void RefreshData()
        {
            if (pluginForm == null)
                return;
            string where = WhereSection;
            // Walks the grids by index until Grid(i) returns null, and gives each one the same
            // text. An empty condition is sent as DBNull, so the parameter is null rather than an
            // empty string.
            for (int i = 0; pluginForm.Grid(i) != null; i++)
                pluginForm.Grid(i).SetParameterValue(WhereParameterName, string.IsNullOrEmpty(where) ? (object)DBNull.Value : where);
        }

        public ArrayList GetValues(MetaFilter metaFilter)
        {
            // The list always has one element, the combined WHERE, whatever MetaFilter is asked
            // for; that element may be null or empty.
            return new ArrayList { WhereSection };
        }
    }
}
