using System;
using System.Windows.Forms;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Закладка последней поставки группы: сведения о поставке, назначение её цены продажи
	/// (Ctrl+F5) и история поставок группы (F11)
	/// </summary>
	public class UCLastSupply : UserControl
	{
		private readonly LAST_LOT_INFO _info;
		private readonly Button btnAssignPrice;
		private readonly Button btnHistory;

		/// <summary>
		/// Назначить цену продажи из поставки
		/// </summary>
		public event EventHandler<AssignLastPriceEventArgs> AssignLastPrice;

		/// <summary>
		/// Показать историю поставок группы
		/// </summary>
		public event EventHandler ShowLastLotsHistory;

		public UCLastSupply(LAST_LOT_INFO info)
		{
			_info = info;
			Width = 500;

			var info2 = new ucContractsLotInfo();
			info2.Dock = DockStyle.Fill;
			info2.Fill(info);

			var buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Right;
			buttons.FlowDirection = FlowDirection.TopDown;
			buttons.Width = 130;

			btnAssignPrice = new Button();
			btnAssignPrice.Text = "Назначить цену (Ctrl+F5)";
			btnAssignPrice.Width = 125;
			btnAssignPrice.Click += (s, e) => DoAssignLastPrice();
			buttons.Controls.Add(btnAssignPrice);

			btnHistory = new Button();
			btnHistory.Text = "История (F11)";
			btnHistory.Width = 125;
			btnHistory.Enabled = Group.HAS_HISTORY;
			btnHistory.Click += (s, e) => DoShowLastLots();
			buttons.Controls.Add(btnHistory);

			Controls.Add(info2);
			Controls.Add(buttons);
		}

		/// <summary>
		/// Группа поставки
		/// </summary>
		public LAST_LOT_GROUP Group
		{
			get { return _info.Group; }
		}

		/// <summary>
		/// Назначает цену продажи поставки, если запись разрешена
		/// </summary>
		public void DoAssignLastPrice()
		{
			if (btnAssignPrice.Enabled && AssignLastPrice != null)
				AssignLastPrice(this, new AssignLastPriceEventArgs(_info.GetPriceSal()));
		}

		/// <summary>
		/// Показывает историю поставок, если группа её ведёт
		/// </summary>
		public void DoShowLastLots()
		{
			if (Group.HAS_HISTORY && ShowLastLotsHistory != null)
				ShowLastLotsHistory(this, EventArgs.Empty);
		}

		/// <summary>
		/// Включает\выключает запись цены из поставки
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			btnAssignPrice.Enabled = enabled;
		}
	}
}
