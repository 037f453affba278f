/*
 * Edits a system option that points to one procedure-export report, chosen by its global id among
 * reports of the PROCEDURE_EXPORTS group. The report list is loaded in the constructor outside
 * design mode, and again each time the lookup popup opens. Control2Object serializes the chosen id
 * into settings XML and stores the display text, or nulls both when nothing is chosen.
 * Object2Control extracts the id through Export1cSettingsHelper and selects it only if that report
 * is in the loaded list.
 */
using ralraRex.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionProcedureExport1c : UserControl, ISysOptionEditor
	{
        private MetaExternReport_BL bl;
        private readonly string groupName = new ReportGroupDescription(ReportGroup.PROCEDURE_EXPORTS).Description;
        public UCSysOptionProcedureExport1c()
		{
			InitializeComponent();

			// In design mode bl stays null and no reports are bound.
			if(!DesignMode)
			{
                bl = new MetaExternReport_BL();
                metaExternReportSettingsBindingSource.DataSource = LoadReports();
                gridLookUpEditReports.Properties.NullText = "Процедура выгрузки в 1С (USP_EXPORT_1C)";
            }
		}

		#region interface ISysOptionEditor Members
        public UserControl Control
        {
            get { return this; }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(SYS_OPTION item)
        {
            if (gridLookUpEditReports.EditValue != null)
            {
                // EditValue holds the report's IdMetaReportGlobal because that is the lookup's
                // ValueMember. Guid.Parse throws if its text is not a GUID.
                var settings = new ProcedureExport1cSettings()
                {
                    IdMetaReportGlobal = Guid.Parse(gridLookUpEditReports.EditValue.ToString())
                };
                item.VALUE = ObjectXmlSerializer.ToXml(settings).InnerXml;
                item.DISPLAY_VALUE = gridLookUpEditReports.Text;
            }
            else
            {
                // Both values are null when no report is chosen.
                item.VALUE = null;
                item.DISPLAY_VALUE = null;
            }
        }

        public void Object2Control(SYS_OPTION item)
        {
            var helper = new Export1cSettingsHelper();
            var reportIdGlobal = helper.GetReportIdFromXml(item.VALUE, bl);

            // The cast relies on the data source being the List returned by LoadReports.
            var reports = (List<MetaExternReportSettings>)metaExternReportSettingsBindingSource.List;
            // An id that matches none of the loaded reports leaves the lookup unchanged.
            if (reports.FirstOrDefault(f => f.IdMetaReportGlobal == reportIdGlobal) != null)
            {
                gridLookUpEditReports.EditValue = reportIdGlobal;
            }
        }
        #endregion

        private List<MetaExternReportSettings> LoadReports()
        {
            var isCached = false;
            // Only settings whose Group equals the group description are kept, using a
            // case-sensitive, culture-aware comparison, and they are sorted by friendly name.
            var messageList = bl.LoadSettings(out isCached)
                .Where(w => string.Compare(w.Group, groupName) == 0)
                .OrderBy(o => o.FriendlyName)
                .ToList();
            return messageList;
        }

        private void gridLookUpEditReports_BeforePopup(object sender, EventArgs e)
        {
            gridLookUpEditReports.SuspendLayout();
            // The value is captured before the data source is replaced and assigned again
            // afterwards, so the chosen report is kept across the reload.
            var currentEditValue = gridLookUpEditReports.EditValue;
            metaExternReportSettingsBindingSource.DataSource = LoadReports();
            if (currentEditValue != null)
            {
               gridLookUpEditReports.EditValue = currentEditValue;
            }
            gridLookUpEditReports.ResumeLayout();
        }

        private void simpleButtonDefault_Click(object sender, EventArgs e)
        {
            // A null value shows the NullText, and Control2Object then stores null.
            gridLookUpEditReports.EditValue = null;
        }
    }
}
