using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace ralraRex.SmartBarCodeScan.Client
{
	/// <summary>
	/// Грид строк документа при сканировании: строки (GridViewItems) и, в подчинённом виде, коды маркировки строки.
	/// </summary>
	public class XtraUserControlMainGrid : XtraUserControl
	{
		private readonly GridControl gridControlMain = new GridControl();
		private readonly GridView gridViewItems = new GridView();

		public XtraUserControlMainGrid()
		{
			gridControlMain.Dock = DockStyle.Fill;
			gridControlMain.MainView = gridViewItems;
			Controls.Add(gridControlMain);
			// Колонки строк документа; строки сгруппированы по готовности (DocumentItem.GroupIndex).
			gridControlMain.DataSource = new List<DocumentItem>();
			gridViewItems.Columns["GroupIndex"].GroupIndex = 0;
		}

		public GridControl GridControlMain
		{
			get { return gridControlMain; }
		}

		public GridView GridViewItems
		{
			get { return gridViewItems; }
		}

		/// <summary>Разворачивает (или сворачивает) все строки с кодами маркировки.</summary>
		public void ExpandAllRows(bool expand)
		{
			for (int i = 0; i < gridViewItems.RowCount; i++)
				gridViewItems.SetMasterRowExpanded(i, expand);
		}

		/// <summary>Строка, у которой поле key равно value; GridControl.InvalidRowHandle, если такой нет.</summary>
		public int GetRowHandleByKeyAndValue(string key, object value)
		{
			return gridViewItems.LocateByValue(key, value);
		}

		/// <summary>Переводит фокус на строку, у которой поле key равно value.</summary>
		public void FocusRowByKeyAndValue(string key, object value)
		{
			int rowHandle = GetRowHandleByKeyAndValue(key, value);
			if (rowHandle != GridControl.InvalidRowHandle)
				gridViewItems.FocusedRowHandle = rowHandle;
		}

		/// <summary>В развёрнутом подчинённом виде фокусной строки переводит фокус на код, у которого поле key равно value.</summary>
		public void FocusRowInDetailView(string key, object value)
		{
			GridView detail = gridViewItems.GetDetailView(gridViewItems.FocusedRowHandle, 0) as GridView;
			if (detail == null)
				return;
			int rowHandle = detail.LocateByValue(key, value);
			if (rowHandle != GridControl.InvalidRowHandle)
				detail.FocusedRowHandle = rowHandle;
		}
	}
}
