using System.Drawing;
using DevExpress.XtraReports.UI;

namespace ralraRex.Administration.Badge
{
	/// <summary>
	/// Шаблон бейджа по умолчанию (пока в TEMPLATE нет своего шаблона USER_BADGE): полное имя,
	/// должность и штрих-код по полям класса Badge. Поля называются не так, как поля Badge:
	/// подписи с такими именами - признак старого шаблона (см. BadgePrintHelper).
	/// </summary>
	public class XtraReportBadge : XtraReport
	{
		public XtraReportBadge()
		{
			DetailBand detail = new DetailBand();
			detail.Name = "Detail";
			detail.Height = 200;

			XRLabel labelName = new XRLabel();
			labelName.Name = "labelFullName";
			labelName.Text = "[ПолноеИмя]";
			labelName.Font = new Font("Arial", 12f, FontStyle.Bold);
			labelName.Bounds = new Rectangle(10, 10, 320, 30);

			XRLabel labelPosition = new XRLabel();
			labelPosition.Name = "labelPosition";
			labelPosition.Text = "[Должность]";
			labelPosition.Font = new Font("Arial", 10f);
			labelPosition.Bounds = new Rectangle(10, 45, 320, 25);

			XRBarCode barCode = new XRBarCode();
			barCode.Name = "barCode";
			barCode.Text = "[ШтрихКод]";
			barCode.ShowText = false;
			barCode.Bounds = new Rectangle(10, 75, 120, 120);

			detail.Controls.Add(labelName);
			detail.Controls.Add(labelPosition);
			detail.Controls.Add(barCode);
			Bands.Add(detail);
		}
	}
}
