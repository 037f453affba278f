using System.Windows.Forms;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Таблица сведений о поставке (наименование - значение) в порядке приоритета
	/// </summary>
	public class ucContractsLotInfo : UserControl
	{
		private readonly ListView lvInfo;

		public ucContractsLotInfo()
		{
			lvInfo = new ListView();
			lvInfo.View = View.Details;
			lvInfo.FullRowSelect = true;
			lvInfo.HeaderStyle = ColumnHeaderStyle.None;
			lvInfo.Dock = DockStyle.Fill;
			lvInfo.Columns.Add("Наименование", 200);
			lvInfo.Columns.Add("Значение", 300);
			Controls.Add(lvInfo);
		}

		/// <summary>
		/// Размещает сведения на закладке, заголовок закладки - имя группы
		/// </summary>
		public void Init(TabPage page, LAST_LOT_INFO info)
		{
			page.Text = info.Group.GROUP_NAME;
			Dock = DockStyle.Fill;
			page.Controls.Add(this);
			Fill(info);
		}

		public void Fill(LAST_LOT_INFO info)
		{
			lvInfo.Items.Clear();
			foreach (LOT_INFO lot in info.SortedLotInfo)
				lvInfo.Items.Add(new ListViewItem(new string[] { lot.NAME, FormatValue(lot) }));
		}

		/// <summary>
		/// Значение по типу: строка, дата или деньги
		/// </summary>
		public static string FormatValue(LOT_INFO lot)
		{
			switch (lot.VALUE_TYPE)
			{
				case (int)ELastLotDataType.Varchar:
					return lot.VALUE_CHAR;
				case (int)ELastLotDataType.Datetime:
					return lot.VALUE_DATE.ToString("dd.MM.yyyy");
				case (int)ELastLotDataType.Money:
					return lot.VALUE_MONEY.ToString("n2");
				default:
					return string.Empty;
			}
		}
	}
}
