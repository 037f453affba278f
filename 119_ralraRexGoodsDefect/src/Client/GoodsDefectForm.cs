/*
 * Shows defect test entries from the goods-defect business layer in a list view, lets the user
 * drop entries from it, and packs the search settings and the store and contractor selections into
 * a forming object sent for activation. Init adds the columns and then calls ObjectToControl,
 * which fills the list, sets default setting values and copies any stored XML settings into the
 * controls. sList is the working list: the list view is always rebuilt from it, and each row keeps
 * its entry in Tag so exclusion can find it again. ControlToObject writes the control values back
 * into the XML nodes kept in node and converts the lengths to integers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using ralraRex.MetaData.Server;
using ralraRex.GoodsDefect.Server;

namespace ralraRex.GoodsDefect.Client
{
	public partial class GoodsDefectForm : Form
	{
		DataService_BL bl = new DataService_BL();
		GoodsDefect_BL gdBL = new GoodsDefect_BL();
		/// <summary>
		/// Backing list for lvGoods; removals must happen here before FullListView redraws, or
		/// excluded rows reappear.
		/// </summary>
		List<TEST_DEFECT> sList = new List<TEST_DEFECT>();
		XmlDocument doc = new XmlDocument();
		/// <summary>
		/// Set by ObjectToControl and written to by ControlToObject, so ObjectToControl has to run
		/// first.
		/// </summary>
		XmlNode node;
		FORMING_OBJECT obj = new FORMING_OBJECT();
        
		public GoodsDefectForm()
		{            
			InitializeComponent();
		}

		public void Init()
		{
			lvGoods.Columns.Add("drug", "Наименование", 150);
			lvGoods.Columns.Add("serires", "Серия", 150);
			lvGoods.Columns.Add("ldate", "Дата исключения", 130);

			ObjectToControl();
		}

		public void ObjectToControl()
		{
			FullList();
			
			tbLengthDrug.Text = "4";			
			tbLengthSeries.Text = "4";
			// The designer items are replaced so that index 0 is "Нет", which makes "no remains
			// check" the default.
			cbCheckRemains.Items.Clear();
			cbCheckRemains.Items.Add("Нет");
			cbCheckRemains.Items.Add("Да");
			cbCheckRemains.SelectedIndex = 0;

			obj.Defect_settings = string.Empty;

			doc.LoadXml(obj.Defect_settings);

			// The path starts from the root element's name, so a root named ROOT gives
			// "ROOT/DEFECT_SETTINGS/SETTINGS".
			node = doc.SelectSingleNode(doc.DocumentElement.Name + "/DEFECT_SETTINGS/SETTINGS");

			if(doc.HasChildNodes)
			{
				XmlNodeList nlist = node.ChildNodes;
                
				foreach(XmlNode nod in nlist)
				{
					if(nod.Name == "LENGTH_DRUGTXT")
					{
						tbLengthDrug.Text = nod.InnerText;
					}
					else if(nod.Name == "LENGTH_SERIES")
					{
						tbLengthSeries.Text = nod.InnerText;
					}
					else if(nod.Name == "CHECKREMAINS")
					{
						// Setting Text to "Да" or "Нет" selects the matching combo item.
						cbCheckRemains.Text = nod.InnerText;
					}
				}
			}
			
			obj.Note = rtbNote.Text;
		}
		
		public void FullList()
		{
			sList = gdBL.LoadTestList();
			FullListView(sList);
		}
		
		public void FullListView(List<TEST_DEFECT> test_defect)
		{
			lvGoods.Items.Clear();
			
			foreach (TEST_DEFECT td in test_defect) {
				ListViewItem item = new ListViewItem();
				
				item.Text = td.DRUG_TXT;
				item.SubItems.Add(td.SERIES_NUMBER);
				item.SubItems.Add(td.LETTER_DATE);
				
				// The entry is kept on the row so the exclude handlers can remove the same
				// instance from sList.
				item.Tag = td;
				
				lvGoods.Items.Add(item);
			}
		}
		
		
		public void ControlToObject()
		{
			obj.ContractorList = ucMultiSelect.ContractorList;
			obj.StoreList = ucMultiSelect.StoreList;

			// Cleared first so a second activation does not send IDs twice; only entries still in
			// sList are sent.
			obj.Id_goods_defect_global_list.Clear();
			foreach(TEST_DEFECT td in sList)
			{
				obj.Id_goods_defect_global_list.Add(td.ID_GOODS_DEFECT_GLOBAL);
			}
			
			XmlNodeList nlist = node.ChildNodes;
			
			foreach(XmlNode nod in nlist)
			{
				if(nod.Name == "LENGTH_DRUGTXT")
				{
					nod.InnerText = tbLengthDrug.Text == "" ? "" : tbLengthDrug.Text;
				}
				else if(nod.Name == "LENGTH_SERIES")
				{
					nod.InnerText = tbLengthSeries.Text == "" ? "" : tbLengthSeries.Text;
				}
				else if(nod.Name == "DATA_SERVICEABLE")
				{
					nod.InnerText = "Нет";
				}
				else if(nod.Name == "CHECKREMAINS")
				{
					nod.InnerText = cbCheckRemains.Text;
				}
			}
			
			obj.Defect_settings = doc.InnerXml;
			obj.Check_remains = cbCheckRemains.Text == "Да" ? true : false;
			// An empty box gives 0; any other non-numeric text, such as "4a", makes
			// Convert.ToInt32 throw FormatException.
			obj.LengthDrugTxt = tbLengthDrug.Text.Length == 0 ? 0 : Convert.ToInt32(tbLengthDrug.Text);
			obj.LengthSeriesTxt = tbLengthSeries.Text.Length == 0 ? 0 : Convert.ToInt32(tbLengthSeries.Text);
		}
		
		
		void bActivate_Click(object sender, EventArgs e)
		{
			// The answer is only acted on after activation: Yes excludes every row still shown.
			DialogResult res = MessageBox.Show("Очистить список товаров?", "Внимание", 
			                     MessageBoxButtons.YesNo,
			                     MessageBoxIcon.Question,
			                     MessageBoxDefaultButton.Button1);
			
			ControlToObject();
			
			gdBL.ActivateGoodsDefect(obj);
			
			if(res == DialogResult.Yes)
			{				
				ClearItems(lvGoods.Items);
			}
		}
		
		void bClose_Click(object sender, EventArgs e)
		{
			Close();
		}
		

		
		void bExcluse_Click(object sender, EventArgs e)
		{
			List<TEST_DEFECT> exList = new List<TEST_DEFECT>();
			
			foreach (ListViewItem item in lvGoods.SelectedItems) 
			{				
				var td = item.Tag as TEST_DEFECT;
				if (td != null)
				{
					exList.Add(td);
					// Reference equality, so only this exact instance is removed from sList.
					sList.RemoveAll(td1 => td1 == (TEST_DEFECT)item.Tag);
				}				
			}
			
			FullListView(sList);
			
			ExcludeFromTestDefect(exList);
		}
		
		void ExcludeFromTestDefect(List<TEST_DEFECT> excludeList)
		{
			gdBL.ExcludeFromTextDefect(excludeList);
		}
		
		void btnExcludeAll_Click(object sender, EventArgs e)
		{
			ClearItems(lvGoods.Items);
		}
		
		void ClearItems(ListView.ListViewItemCollection items)
		{
			List<TEST_DEFECT> exList = new List<TEST_DEFECT>();
			
			// Exclusions are collected before FullListView clears and refills this same
			// collection.
			foreach (ListViewItem item in items) 
			{				
				var td = item.Tag as TEST_DEFECT;
				if (td != null)
				{
					exList.Add(td);
					sList.RemoveAll(td1 => td1 == (TEST_DEFECT)item.Tag);
				}				
			}
			
			FullListView(sList);
			
			ExcludeFromTestDefect(exList);
		}
	}
}
