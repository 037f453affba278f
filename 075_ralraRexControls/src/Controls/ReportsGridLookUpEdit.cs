/*
 * Shows a drop-down grid of report settings loaded from MetaExternReport_BL, filtered by
 * GroupName, PluginCode and PluginCodeDetails and sorted by FriendlyName. The list is loaded in
 * the constructor outside the designer and loaded again every time the popup opens, so filter
 * properties set after construction only take effect at the next popup. A change of edit value
 * moves the binding source's position to the matching row, and MetaReport reads that row through
 * Current. SetGuid selects a row by its global id, and the Plus-kind button clears the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ralraRex.MetaData;

namespace ralraRex.Controls.Controls
{
    public partial class ReportsGridLookUpEdit : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Created only at run time, so in the designer it stays null and LoadReports is never
        /// reached from the constructor.
        /// </summary>
        private MetaExternReport_BL bl;

        public ReportsGridLookUpEdit()
        {
            InitializeComponent();
            gridLookUpEditReports.Properties.NullText = "Не выбрано";
            // The designer cannot reach the report store, so it keeps the type-only data source
            // set in InitializeComponent.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                bl = new MetaExternReport_BL();
                metaExternReportSettingsBindingSource.DataSource = LoadReports();
            }
            // Subscribed here, after the first load, so building the list does not run the
            // position sync against an empty source.
            gridLookUpEditReports.EditValueChanged += gridLookUpEditReports_EditValueChanged;
        }

        private void gridLookUpEditReports_EditValueChanged(object sender, EventArgs e)
        {
            var edit = sender as GridLookUpEdit;
            // Gets the currency manager that the binding source uses for this data source; its
            // Position decides what MetaExternReportSettings is Current.
            var eatingSource = edit.BindingContext[edit.Properties.DataSource];
            var reports = metaExternReportSettingsBindingSource.DataSource as List<MetaExternReportSettings>;
            // A null edit value, as after clearing, fails the int test and leaves the position
            // where it was.
            if (reports != null && edit.EditValue is int)
            {
                // FindIndex gives -1 when no loaded report has this id, for example after a reload
                // that filtered it out.
                var num = reports.FindIndex(s => s.IdMetaReport == (int)edit.EditValue);
                eatingSource.Position = num;
            }
        }


        [Browsable(true)]
        public string PluginCode { get; set; }

        [Browsable(true)]
        public string PluginCodeDetails { get; set; }

        [Browsable(true)]
        public string GroupName { get; set; }
        
        public MetaExternReportSettings MetaReport
        {
            get
            {
                // Returns null once the value is cleared, even though Current still points at the
                // last row.
                if (gridLookUpEditReports.EditValue == null) return null;
                return metaExternReportSettingsBindingSource.Current as MetaExternReportSettings;
            }
        }
        
        public void SetGuid(Guid IdMetaReportGlobal)
        {
            // The cast expects the List built by LoadReports; a global id with no match leaves the
            // current selection unchanged.
            var list = (List<MetaExternReportSettings>)metaExternReportSettingsBindingSource.List;
            var metaReport = list.FirstOrDefault(f => f.IdMetaReportGlobal == IdMetaReportGlobal);
            
            if (metaReport != null)
                gridLookUpEditReports.EditValue = metaReport.IdMetaReport;
        }

        private List<MetaExternReportSettings> LoadReports()
        {
            var empty = false;
            // Loads every setting and filters in memory through AsQueryable; the expression trees
            // below run as LINQ to Objects.
            IQueryable<MetaExternReportSettings> query = bl.LoadSettings(out empty).AsQueryable();
            if (!string.IsNullOrWhiteSpace(GroupName))
            {
                ParameterExpression parameterExpression;
                // Builds w => string.Compare(w.Group, this.GroupName) == 0. GroupName is read
                // through a constant reference to this control, so its value at ToList time
                // counts. The comparison is case- and culture-sensitive, and a blank or whitespace
                // GroupName adds no filter at all.
                query = query.Where(Expression.Lambda<Func<MetaExternReportSettings, bool>>(Expression.Equal(Expression.Call(null, typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), Expression.Property(parameterExpression = Expression.Parameter(typeof(MetaExternReportSettings), "w"), typeof(MetaExternReport).GetMethod("get_Group", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null)), Expression.Property(Expression.Constant(this, typeof(ReportsGridLookUpEdit)), typeof(ReportsGridLookUpEdit).GetMethod("get_GroupName", new Type[0]))), Expression.Constant(0)), new[]
                {
                    parameterExpression
                }));
            }
            if (!string.IsNullOrWhiteSpace(PluginCode))
            {
                ParameterExpression parameterExpression2;
                // Same shape as the group filter, but matches PluginCode on the report against
                // this control's PluginCode.
                query = query.Where(Expression.Lambda<Func<MetaExternReportSettings, bool>>(Expression.Equal(Expression.Call(null, typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), Expression.Property(parameterExpression2 = Expression.Parameter(typeof(MetaExternReportSettings), "w"), typeof(MetaExternReport).GetMethod("get_PluginCode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null)), Expression.Property(Expression.Constant(this, typeof(ReportsGridLookUpEdit)), typeof(ReportsGridLookUpEdit).GetMethod("get_PluginCode", new Type[0]))), Expression.Constant(0)), new[]
                {
                    parameterExpression2
                }));
            }
            if (!string.IsNullOrWhiteSpace(PluginCodeDetails))
            {
                ParameterExpression parameterExpression3;
                // Same shape again for PluginCodeDetails; all filters that apply are combined with
                // AND.
                query = query.Where(Expression.Lambda<Func<MetaExternReportSettings, bool>>(Expression.Equal(Expression.Call(null, typeof(string).GetMethod("Compare", new[] { typeof(string), typeof(string) }), Expression.Property(parameterExpression3 = Expression.Parameter(typeof(MetaExternReportSettings), "w"), typeof(MetaExternReport).GetMethod("get_PluginCodeDetails", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null)), Expression.Property(Expression.Constant(this, typeof(ReportsGridLookUpEdit)), typeof(ReportsGridLookUpEdit).GetMethod("get_PluginCodeDetails", new Type[0]))), Expression.Constant(0)), new[]
                {
                    parameterExpression3
                }));
            }
            ParameterExpression parameterExpression4;
            // Sorts by FriendlyName and materialises the list, which becomes the binding source's
            // data.
            var ret =
                query.OrderBy(Expression.Lambda<Func<MetaExternReportSettings, string>>(
                    Expression.Property(parameterExpression4 = Expression.Parameter(typeof (MetaExternReportSettings), "o"),
                        typeof (MetaExternReport).GetMethod("get_FriendlyName",
                            BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, new Type[0], null)),
                    new[] {parameterExpression4})).ToList();

            return ret;
        }

        private void gridLookUpEditReports_BeforePopup(object sender, EventArgs e)
        {
            gridLookUpEditReports.SuspendLayout();
            // Replacing the data source resets the position, so the following call moves it back
            // to the row of the current edit value.
            metaExternReportSettingsBindingSource.DataSource = LoadReports();
            gridLookUpEditReports_EditValueChanged(gridLookUpEditReports, EventArgs.Empty);
            gridLookUpEditReports.ResumeLayout();
        }

        private void gridLookUpEditReports_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the Plus-kind button clears; the other button passes through. Null is accepted
            // because the designer allows null input.
            if (e.Button.Kind == ButtonPredefines.Plus)
                gridLookUpEditReports.EditValue = null;
        }
    }
}
