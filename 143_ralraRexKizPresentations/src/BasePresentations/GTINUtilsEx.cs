using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.Kiz.Presentations.InvoicePresentation;
using ralraRex.Kiz.Presentations.KizPresentation;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Kiz.Presentations.BasePresentations
{
    /// <summary>
    /// Пользовательский интерфейс маркировки (служба Kz.UI): ввод и исправление кодов, окна
    /// сканирования КИЗ и коробов, вызов в потоке окна.
    /// </summary>
    public static class GTINUtilsEx
    {
        /// <summary>
        /// Раскладка клавиатуры: символ, набранный сканером при русской раскладке, и латинский
        /// символ той же клавиши.
        /// </summary>
        private const string CyrillicKeys = "йцукенгшщзхъфывапролджэячсмитьбюЙЦУКЕНГШЩЗХЪФЫВАПРОЛДЖЭЯЧСМИТЬБЮё.Ё,\"№;:?";
        private const string LatinKeys = "qwertyuiop[]asdfghjkl;'zxcvbnm,.QWERTYUIOP{}ASDFGHJKL:\"ZXCVBNM<>`/~?@#$^&";

        private static string _waitString;

        /// <summary>
        /// Удаляет из items выделенные строки таблицы (после TrySelectKiz); с условием canDelete -
        /// только строки, которые ему отвечают (null - все выделенные). Вызывающий перепривязывает
        /// таблицу сам.
        /// </summary>
        public static void DeleteSelected<T>(this Kz.IUIExpander ui, ralraRex.MetaData.Core.MetaGe.TableEditorControl grid,
            IList<T> items, Func<T, bool> canDelete) where T : class
        {
            if (!ui.TrySelectKiz(grid))
                return;
            var selected = grid.DataGridView.SelectedRows.Cast<DataGridViewRow>()
                .Select(row => row.DataBoundItem as T)
                .Where(item => item != null && (canDelete == null || canDelete(item)))
                .ToList();
            foreach (T item in selected)
                items.Remove(item);
        }

        /// <summary>
        /// Шаг перед удалением строк: без выделенных целиком строк выделяется строка текущей
        /// ячейки; если у выделенных строк есть КИЗ, удаление подтверждает пользователь.
        /// false - удалять нечего или пользователь отказался.
        /// </summary>
        public static bool TrySelectKiz(this Kz.IUIExpander ui, ralraRex.MetaData.Core.MetaGe.TableEditorControl grid)
        {
            DataGridView view = grid.DataGridView;
            if (view.SelectedRows.Count == 0 && view.CurrentRow != null)
                view.CurrentRow.Selected = true;
            if (view.SelectedRows.Count == 0)
                return false;

            int kizCount = 0;
            foreach (DataGridViewRow row in view.SelectedRows)
            {
                var entity = row.DataBoundItem as ISimpleKizEntity;
                if (entity != null && entity.Kiz != null)
                    kizCount += entity.Kiz.Count;
            }
            if (kizCount == 0)
                return true;
            return MessageBox.Show(string.Format("У выбранных строк есть КИЗ ({0}). Удалить строки вместе с КИЗ?", kizCount),
                "Маркировка", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Код маркировки, набранный сканером при русской раскладке, возвращается в латинице;
        /// восстанавливаются разделители GS.
        /// </summary>
        public static string KizCorrect(string code)
        {
            if (string.IsNullOrEmpty(code))
                return code;

            var builder = new StringBuilder(code.Length);
            foreach (char c in code)
            {
                int index = CyrillicKeys.IndexOf(c);
                builder.Append(index >= 0 ? LatinKeys[index] : c);
            }
            return KizSpecialSymbolsVerifier.ProcessKiz(builder.ToString());
        }

        public static string KizCorrect(this Kz.IUIExpander ui, string code)
        {
            return KizCorrect(code);
        }

        /// <summary>
        /// Вызов из чужого потока передается в поток окна (BeginInvoke) - true, вызывающий
        /// должен выйти; в потоке окна - false.
        /// </summary>
        public static bool IsInvokeRequired(this Kz.IUIExpander ui, Control control, Action action)
        {
            if (control == null || !control.InvokeRequired)
                return false;

            if (!control.IsDisposed)
                control.BeginInvoke(action);
            return true;
        }

        /// <summary>
        /// Картинка ожидания (PNG в Base64): кольцо из точек убывающей яркости.
        /// </summary>
        public static string GetWaitString(this Kz.IUIExpander ui)
        {
            if (_waitString != null)
                return _waitString;

            using (var bitmap = new Bitmap(64, 64))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.Clear(Color.Transparent);
                    for (int i = 0; i < 8; i++)
                    {
                        double angle = Math.PI * 2 * i / 8;
                        float x = 32 + (float)(22 * Math.Cos(angle)) - 5;
                        float y = 32 + (float)(22 * Math.Sin(angle)) - 5;
                        using (var brush = new SolidBrush(Color.FromArgb(255 - i * 28, 70, 110, 180)))
                            graphics.FillEllipse(brush, x, y, 10, 10);
                    }
                }
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    _waitString = Convert.ToBase64String(stream.ToArray());
                }
            }
            return _waitString;
        }

        /// <summary>
        /// Сканирование КИЗ в список <paramref name="items"/> (окно сканирования).
        /// </summary>
        public static bool LoadKiz(this Kz.IUIExpander ui, IList<KizItem> items)
        {
            return LoadKiz(ui, items, new List<KizItem>(), true, false, 0);
        }

        /// <summary>
        /// Окно сканирования КИЗ позиции: <paramref name="items"/> - КИЗ позиции (заменяются по OK),
        /// <paramref name="allItems"/> - КИЗ других позиций документа (повторы),
        /// <paramref name="needCheckGtin"/> - КИЗ должны быть одного товара (<paramref name="needFullGtin"/>,
        /// иначе первого отсканированного), <paramref name="totalQuantity"/> - требуемое количество (0 - любое),
        /// <paramref name="cancelCallback"/> решает, закрывать ли окно при ошибках проверки,
        /// <paramref name="beginCallback"/> вызывается при очистке списка, <paramref name="finishCallback"/> -
        /// перед заменой КИЗ позиции. true - окно закрыто по OK.
        /// </summary>
        public static bool LoadKiz(this Kz.IUIExpander ui, IList<KizItem> items, IList<KizItem> allItems, bool enabled,
            bool needCheckGtin, int totalQuantity, string needFullGtin = null, string goodsName = null,
            KizItemValidationOrder validator = null, Func<KizItemValidation, bool> cancelCallback = null,
            Action beginCallback = null, Action finishCallback = null)
        {
            using (var form = new GTINForm(items, allItems ?? new List<KizItem>(), enabled, totalQuantity, needFullGtin,
                goodsName, validator, beginCallback, finishCallback, needCheckGtin))
            {
                if (cancelCallback != null)
                    form.KizItemValidationFailed += cancelCallback;
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Окно сканирования содержимого коробов; true - окно закрыто по OK.
        /// </summary>
        public static bool LoadKiz(this Kz.IUIExpander ui, IList<KizBox> boxes, bool enabled)
        {
            using (var form = new GTINFormUnpacks(boxes, enabled))
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    

        /// <summary>
        /// Запрос строки (например, причины отзыва КИЗ); true - введено и подтверждено OK.
        /// </summary>
        public static bool ShowStringForm(this Kz.IUIExpander ui, string caption, string defaultValue, out string value)
        {
            var textBox = new TextBox { Left = 12, Top = 12, Width = 360, Text = defaultValue ?? string.Empty };
            bool ok = ShowInputForm(caption, textBox);
            value = ok ? textBox.Text : defaultValue;
            return ok;
        }

        /// <summary>
        /// Запрос числа в границах [<paramref name="minimum"/>, <paramref name="maximum"/>] с шагом
        /// <paramref name="increment"/>; true - введено и подтверждено OK.
        /// </summary>
        public static bool ShowNumericForm(this Kz.IUIExpander ui, string caption, int decimalPlaces, decimal minimum,
            decimal maximum, decimal increment, decimal defaultValue, out decimal value)
        {
            var numeric = new NumericUpDown
            {
                Left = 12,
                Top = 12,
                Width = 160,
                DecimalPlaces = decimalPlaces,
                Minimum = minimum,
                Maximum = Math.Max(minimum, maximum),
                Increment = increment
            };
            numeric.Value = Math.Min(Math.Max(defaultValue, numeric.Minimum), numeric.Maximum);
            bool ok = ShowInputForm(caption, numeric);
            value = ok ? numeric.Value : defaultValue;
            return ok;
        }

        private static bool ShowInputForm(string caption, Control input)
        {
            using (var form = new Form())
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 206, Top = 44, Width = 80 };
                var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 292, Top = 44, Width = 80 };
                form.Controls.AddRange(new[] { input, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.ClientSize = new Size(384, 80);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Text = caption;
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// КИЗ из таблицы результата процедуры распределяются по строкам документа: КИЗ добавляется
        /// к строке с тем же ID_DOCUMENT_ITEM. Таблицы нет (null) - строки не меняются.
        /// </summary>
        public static void AllocKiz<T>(this Kz.IExtExpander ext, IEnumerable<T> items, DataTable table)
            where T : ISimpleKizEntity
        {
            if (items == null || table == null)
                return;

            var byId = items.GroupBy(x => x.ID_DOCUMENT_ITEM).ToDictionary(x => x.Key, x => x.First());
            foreach (KizItem kiz in new SqlLoaderEx<KizItem>().GetList(table))
            {
                T item;
                if (byId.TryGetValue(kiz.ID_DOCUMENT_ITEM, out item))
                    item.Kiz.Add(kiz);
            }
        }

        /// <summary>
        /// То же, для загрузки через службу данных <paramref name="dataService"/> (таблица уже прочитана ею).
        /// </summary>
        public static void AllocKiz<T>(this Kz.IExtExpander ext, IEnumerable<T> items, DataTable table, IDataService dataService)
            where T : ISimpleKizEntity
        {
            AllocKiz(ext, items, table);
        }

        public static void AllocKiz<T>(this IEnumerable<T> items, Kz.IExtExpander ext, DataTable table, IDataService dataService)
            where T : ISimpleKizEntity
        {
            AllocKiz(ext, items, table);
        }

        /// <summary>
        /// Проверка строки маркированного товара: число отсканированных КИЗ должно равняться
        /// количеству по строке. Строка вскрытой упаковки (KIZ_NUMERATOR не равен KIZ_DENOMINATOR)
        /// проверяется по сумме количеств её КИЗ. Строка без маркировки (IS_KIZ false) не проверяется.
        /// </summary>
        public static void KizEntityValidate<T>(this Kz.IUIExpander ui, T item, ref string message, ref string summaryMessage)
            where T : IKizEntity
        {
            if (item == null || !item.IS_KIZ)
                return;

            if (item.KIZ_NUMERATOR != item.KIZ_DENOMINATOR)
            {
                KizEntityValidateBySumQty(ui, item, ref message, ref summaryMessage);
                return;
            }

            if (item.Kiz.Count == item.QUANTITY)
                return;

            message = "Количество отсканированных КИЗ не соответствует количеству товара в строке";
            summaryMessage = "Для некоторых строк количество товара не соответствует количеству отсканированных КИЗ";
        }

        /// <summary>
        /// Проверка строки маркированного товара по количеству: сумма количеств её КИЗ должна
        /// равняться количеству строки, иначе заполняются сообщение строки и сводное сообщение.
        /// Строка без маркировки (IS_KIZ false) не проверяется.
        /// </summary>
        public static void KizEntityValidateBySumQty<T>(this Kz.IUIExpander ui, T item, ref string message, ref string summaryMessage)
            where T : ISimpleKizEntity
        {
            if (item == null || !item.IS_KIZ)
                return;

            decimal scanned = item.Kiz.Sum(x => x.QUANTITY);
            if (scanned == item.QUANTITY)
                return;

            message = string.Format("Количество по КИЗ ({0:0.###}) не равно количеству по строке ({1:0.###})", scanned, item.QUANTITY);
            summaryMessage = "Для некоторых строк количество по КИЗ не равно количеству по строке";
        }

        /// <summary>
        /// Проверка серии и срока годности КИЗ строки: серия КИЗ (BATCH из кода, иначе SERIES_NUMBER
        /// из ГИС) и его срок годности должны совпадать с серией и сроком годности строки. Пустые
        /// значения с любой стороны не сравниваются; при расхождении заполняются сообщения.
        /// </summary>
        public static void KizItemSerieValidate(this Kz.IUIExpander ui, IEnumerable<KizItem> kizes, string seriesNumber,
            DateTime bestBefore, ref string message, ref string summaryMessage)
        {
            if (kizes == null)
                return;

            foreach (var kiz in kizes)
            {
                string kizSeries = !string.IsNullOrWhiteSpace(kiz.BATCH) ? kiz.BATCH : kiz.SERIES_NUMBER;
                if (!string.IsNullOrWhiteSpace(kizSeries) && !string.IsNullOrWhiteSpace(seriesNumber)
                    && !string.Equals(kizSeries.Trim(), seriesNumber.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    message = string.Format("Серия КИЗ {0} ({1}) не совпадает с серией строки ({2})", kiz.GTIN_SGTIN, kizSeries, seriesNumber);
                    summaryMessage = "Для некоторых строк серия КИЗ не совпадает с серией строки";
                    return;
                }

                DateTime kizDate;
                if (bestBefore > DateTime.MinValue && TryGetKizExpirationDate(kiz.EXPIRATION_DATE, out kizDate)
                    && kizDate.Date != bestBefore.Date)
                {
                    message = string.Format("Срок годности КИЗ {0} ({1:dd.MM.yyyy}) не совпадает со сроком годности строки ({2:dd.MM.yyyy})",
                        kiz.GTIN_SGTIN, kizDate, bestBefore);
                    summaryMessage = "Для некоторых строк срок годности КИЗ не совпадает со сроком годности строки";
                    return;
                }
            }
        }

        /// <summary>
        /// Срок годности КИЗ: из кода - ГГММДД (день 00 - последний день месяца), из ГИС - дата.
        /// </summary>
        private static bool TryGetKizExpirationDate(string value, out DateTime date)
        {
            date = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(value))
                return false;

            value = value.Trim();
            if (value.Length == 6 && value.All(char.IsDigit))
            {
                int year = 2000 + int.Parse(value.Substring(0, 2));
                int month = int.Parse(value.Substring(2, 2));
                int day = int.Parse(value.Substring(4, 2));
                if (month < 1 || month > 12)
                    return false;
                if (day == 0)
                    day = DateTime.DaysInMonth(year, month);
                if (day > DateTime.DaysInMonth(year, month))
                    return false;
                date = new DateTime(year, month, day);
                return true;
            }

            return DateTime.TryParse(value, System.Globalization.CultureInfo.GetCultureInfo("ru-RU"),
                System.Globalization.DateTimeStyles.None, out date);
        }
    }
}
