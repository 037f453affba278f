/*
 * Builds and shows a discrepancy report for an inventory comparison sheet, either for the whole
 * sheet or for one goods line. PrintReport packs its arguments into an XML document, loads data
 * with it, binds two data tables and runs the report, passing itself in. HeaderText returns the
 * title PrintReport stores, so it is empty until PrintReport has run.
 */
using System;
using ralraRex.CommonEx.Reporting;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.ExternReport;

namespace ralraRex.Inventory.Client.InventorySved.Reports
{
    public class InventorySvedCorrectRep : IReportParams
    {
        #region IReportParams Members
        private string mReportName = "";
    	public void PrintReport(Guid guid,long id_goods,bool diffOnly)
    	{
			// An id_goods of zero selects the whole-sheet case: the Multy layout, no ID_GOODS node
			// and GOODS_ALL "1".
			bool isAll = id_goods==0;
			mReportName = isAll?"Отчет расхождений по всей сличительной ведомости":"Отчет расхождений по строке сличительной ведомости";
			System.Xml.XmlDocument vDoc = new System.Xml.XmlDocument();
			System.Xml.XmlNode vRoot = Utils.AddNode(vDoc, "XML", (string)null);			
			Utils.AddNode(vRoot, "ID_INVENTORY_SVED_GLOBAL", guid);
			if (!isAll) {
				Utils.AddNode(vRoot, "ID_GOODS", id_goods);
			}
			// DIFF_ONLY is written only when requested; otherwise the node is left out rather than
			// set to zero.
			if(diffOnly) {
				Utils.AddNode(vRoot, "DIFF_ONLY", 1L);
			}
			ReportFormNew vReport = new ReportFormNew();
			vReport.ReportPath = ralraRex.MetaData.Core.Utils.AppDir(isAll?"InventorySvedCorrectRep_Multy.rdlc":"InventorySvedCorrectRep.rdlc");
			vReport.LoadData("REP_INVENTORY_SVED_CORRECT2", vDoc.InnerXml);			
			vReport.BindDataSource("InventorySvedCorrectRep_DS_Table",0);
			vReport.BindDataSource("InventorySvedCorrectRep_DS_Table1",1);
			vReport.AddParameter("NAME", mReportName );
			vReport.AddParameter("GOODS_ALL",isAll?"1":"0");
			vReport.ExecuteReport(this);
    	}
    	public bool IsShowPreview {
			get { return true; }
		}
		public string HeaderText {
			get { return mReportName; }
		}
        #endregion
    }
}
