/*
 * Holds one cached set of indicators for this cash register behind a lazy singleton. ShowSuperTip
 * loads the set on first use and writes it as HTML text into the second item of a tooltip. It
 * shows zeros when nothing could be loaded. GetFreshIndicators reloads the set and logs failures,
 * keeping the previous set. ShowReport reloads and then shows a report preview with a wait cursor.
 * Any failure there is rethrown as ReportException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic.Indicators;
using ralraRex.ARMCasherNew.Reports;
using ralraRex.Common.Exceptions;
using ralraRex.MetaData.Core;
using ralraRex.Reporting.Core;

namespace ralraRex.ARMCasherNew.Reports.Indicators
{
    internal sealed class IndicatorsHelper
    {
        /// <summary>
        /// The placeholders are, in order: sales forecast, daily revenue plan, forecast for the RPO
        /// indicator, today's actual sales and average daily revenue. The n0 format groups
        /// thousands with no decimals.
        /// </summary>
        private const string pattern = "<b>Прогноз продаж - {0}%</b><nbsp><nbsp><nbsp><nbsp><nbsp><b> План дневной выручки - {1:n0} руб.</b>\r\n" +
            "<b>Прогноз РПО - {2}%</b><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><b>Факт продаж дня - {3:n0} руб.</b>\r\n" +
            "<nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><nbsp><b>Ср.дн выручка - {4:n0} руб.<b>";

        private Indicators_BL bl;
        /// <summary>
        /// Lazy defaults to thread-safe creation, so the constructor runs once, on the first access
        /// to Instance.
        /// </summary>
        private static readonly Lazy<IndicatorsHelper> lazy =
            new Lazy<IndicatorsHelper>(() => new IndicatorsHelper());
        private IndicatorSet indicatorSet;

        /// <summary>
        /// Ленивая реализация Singleton
        /// </summary>
        public static IndicatorsHelper Instance { get { return lazy.Value; } }

        /// <summary>
        /// Ctor
        /// </summary>
        private IndicatorsHelper()
        {
            bl = new Indicators_BL();
        }
        public void ShowSuperTip(DevExpress.Utils.SuperToolTip superTip)
        {
            decimal sales = 0;
            decimal rpo = 0;
            int revPlan = 0;
            int revFact = 0;
            int revAvg = 0;

            // Loaded only on the first call. Later calls reuse the cached set until
            // GetFreshIndicators or ShowReport reloads it.
            if (indicatorSet == null)
            {
                GetFreshIndicators();
            }
            if (indicatorSet != null)
            {
                sales = indicatorSet.FORECAST_REVENUE;
                rpo = indicatorSet.FORECAST_RPO;
                revPlan = indicatorSet.REVENUE_TODAY_PLAN;
                revFact = indicatorSet.REVENUE_TODAY_FACT;
                revAvg = indicatorSet.AVERAGE_DAILY_REVENUE;
            }

            // Takes the second ToolTipItem. A tooltip with fewer than two such items throws
            // InvalidOperationException.
            DevExpress.Utils.ToolTipItem currentStatus = superTip.Items.OfType<DevExpress.Utils.ToolTipItem>().Skip(1).Take(1).First();
            currentStatus.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            // The argument order follows the placeholders: revPlan goes to {1} and rpo to {2}.
            currentStatus.Text = string.Format(pattern, sales, revPlan, rpo, revFact, revAvg);
        }

        public IndicatorSet GetFreshIndicators()
        {
            try
            {
                // On failure the field keeps its earlier value, which is null if no load has
                // succeeded yet.
                indicatorSet = bl.GetIndicatorSet(ARMCommon.Config.AppConfigManager.IdCashRegister);
            }
            catch (Exception exc)
            {
                Logger.Error("Ошибка при обновлении показателей аптеки.");
                Logger.Error(exc.ToString());
            }
            return indicatorSet;
        }

        public void ShowReport()
        {
            GetFreshIndicators();

            // Saved so the finally block can restore it whether or not the preview succeeds.
            Cursor prevCursor = Cursor.Current;

            // Показывает крутилку ожидания
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                using (XtraReportIndicators report = new XtraReportIndicators())
                {
                    // The report binds to a one-element list holding the current set. This may be
                    // the earlier set if the reload just failed.
                    report.DataSource = new List<IndicatorSet>() { indicatorSet };
                    report.SetSeriesDataSource(report.DataSource);

                    using (var printTool = new ReportPrintToolLite(report))
                    {
                        printTool.ShowPreviewDialog();
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message of the original exception is carried over.
                throw new ReportException(e.Message);
            }
            finally
            {
                // Убирает крутилку ожидания
                Cursor.Current = prevCursor;
            }
        }
    }
}
