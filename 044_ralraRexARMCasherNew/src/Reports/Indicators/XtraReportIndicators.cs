using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using ralraRex.ARMBusinessLogic.Indicators;

namespace ralraRex.ARMCasherNew.Reports.Indicators
{
    /// <summary>
    /// Показатели аптеки на сегодня (IndicatorSet): план, факт и средняя дневная выручка, прогнозы
    /// продаж и РПО, и диаграмма выручки (план, факт, среднее) по данным SetSeriesDataSource.
    /// </summary>
    public class XtraReportIndicators : XtraReport
    {
        private readonly RevenueChart _chart = new RevenueChart { Name = "chartRevenue", Bounds = new Rectangle(0, 130, 700, 110) };

        public XtraReportIndicators()
        {
            DetailBand detail = new DetailBand { Name = "Detail" };
            string[] lines =
            {
                "Показатели аптеки",
                "План дневной выручки: [REVENUE_TODAY_PLAN] руб.",
                "Факт продаж дня: [REVENUE_TODAY_FACT] руб.",
                "Средняя дневная выручка: [AVERAGE_DAILY_REVENUE] руб.",
                "Прогноз продаж: [FORECAST_REVENUE] %",
                "Прогноз РПО: [FORECAST_RPO] %"
            };
            for (int i = 0; i < lines.Length; i++)
                detail.Controls.Add(new XRLabel
                {
                    Text = lines[i],
                    Font = i == 0 ? new Font("Arial", 12f, FontStyle.Bold) : null,
                    Bounds = new Rectangle(0, i * 20, 700, 20)
                });
            detail.Controls.Add(_chart);
            Bands.Add(detail);
        }

        /// <summary>Данные диаграммы: первый IndicatorSet списка (или сам IndicatorSet).</summary>
        public void SetSeriesDataSource(object dataSource)
        {
            IList list = dataSource as IList;
            _chart.Indicators = (list != null && list.Count > 0 ? list[0] : dataSource) as IndicatorSet;
        }

        /// <summary>Столбцы выручки: план, факт и средняя дневная, в масштабе наибольшей.</summary>
        private class RevenueChart : XRControl
        {
            public IndicatorSet Indicators { get; set; }

            protected override void DrawContent(Graphics g, Rectangle r, object row)
            {
                if (Indicators == null)
                    return;
                string[] names = { "План", "Факт", "Среднее" };
                int[] values = { Indicators.REVENUE_TODAY_PLAN, Indicators.REVENUE_TODAY_FACT, Indicators.AVERAGE_DAILY_REVENUE };
                int max = Math.Max(1, Math.Max(values[0], Math.Max(values[1], values[2])));
                int height = r.Height / names.Length;
                for (int i = 0; i < names.Length; i++)
                {
                    Rectangle caption = new Rectangle(r.X, r.Y + i * height, 80, height);
                    TextRenderer.DrawText(g, names[i], Control.DefaultFont, caption, Color.Black, TextFormatFlags.VerticalCenter);
                    int width = (int)((long)(r.Width - 90) * Math.Max(0, values[i]) / max);
                    g.FillRectangle(Brushes.SteelBlue, r.X + 85, r.Y + i * height + 3, width, height - 6);
                }
            }
        }
    }
}
