using System.Data;
using System.Drawing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace ralraRex.ARMCasherNew.Reports.GoodsCheque
{
    /// <summary>
    /// Товарный чек по данным REP_GOODSCHEQUE: в шапке — реквизиты чека (первая таблица), ниже —
    /// строка на каждый товар (вторая таблица) со всеми её столбцами. Параметр HasWeightGoods
    /// (есть ли в чеке весовой товар) задаёт RepGoodsCheque.
    /// </summary>
    public class XtraReportGoodsCheque : XtraReport
    {
        private const int Width = 720;
        private const int RowHeight = 20;

        private readonly Band _header = new Band { Name = "ReportHeader" };
        private readonly DetailBand _detail = new DetailBand { Name = "Detail", Height = RowHeight };

        public XtraReportGoodsCheque()
        {
            Parameters.Add(new Parameter
            {
                Name = RepGoodsCheque.HasWeightGoodsParamName,
                Description = "В чеке есть весовой товар",
                Type = typeof(bool),
                Value = false,
                Visible = false
            });
            Bands.Add(_header);
            Bands.Add(_detail);
        }

        /// <summary>Данные отчёта (DataSet REP_GOODSCHEQUE); по ним строятся шапка и строки.</summary>
        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                base.DataSource = value;
                BuildLayout(value as DataSet);
            }
        }

        private void BuildLayout(DataSet data)
        {
            _header.Controls.Clear();
            _detail.Controls.Clear();
            int y = 0;
            AddLabel(_header, "ТОВАРНЫЙ ЧЕК", 0, ref y, Width, new Font("Arial", 12f, FontStyle.Bold));
            if (data == null || data.Tables.Count == 0)
                return;

            DataTable cheque = data.Tables[0];
            if (cheque.Rows.Count > 0)
                foreach (DataColumn column in cheque.Columns)
                    AddLabel(_header, column.ColumnName + ": " + cheque.Rows[0][column], 0, ref y, Width, null);

            if (data.Tables.Count < 2)
                return;
            DataTable goods = data.Tables[1];
            DataMember = goods.TableName;
            int columnWidth = goods.Columns.Count == 0 ? Width : Width / goods.Columns.Count;
            y += RowHeight / 2;
            for (int i = 0; i < goods.Columns.Count; i++)
            {
                int headerY = y, rowY = 0;
                AddLabel(_header, goods.Columns[i].ColumnName, i * columnWidth, ref headerY, columnWidth, new Font("Arial", 8f, FontStyle.Bold));
                AddLabel(_detail, "[" + goods.Columns[i].ColumnName + "]", i * columnWidth, ref rowY, columnWidth, null);
            }
            _header.Height = y + RowHeight;
        }

        private static void AddLabel(Band band, string text, int x, ref int y, int width, Font font)
        {
            band.Controls.Add(new XRLabel { Text = text, Font = font, Bounds = new Rectangle(x, y, width, RowHeight) });
            y += RowHeight;
        }
    }
}
