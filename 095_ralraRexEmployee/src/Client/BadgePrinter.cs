/*
 * Draws employee badges onto a GDI+ surface and prints them. Print wraps a DataTable of badge rows
 * in a PrintDocument whose PrintPage handler lays the badges out two per line, page after page,
 * calling DrawBadge for each row. DrawBadge reads a settings dictionary with "bgImageFilename",
 * "bgImageLayout" and a "fields" DataTable. It then draws the background first, then the text and
 * barcode fields, and finally a black cutting border. PrintDoc shows the print dialog before
 * printing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace ralraRex.Employee.Client
{
    public static class BadgePrinter
    {
        #region *Constants*

        /// <summary>
        /// Badge size in drawing units; when printing, these are compared with PrintableArea, which
        /// is measured in hundredths of an inch.
        /// </summary>
        private const int _badgeWidth = 340;
        private const int _badgeHeight = 200;
        private const ImageLayout _defaultBgImageLayout = ImageLayout.Stretch;

        /// <summary>
        /// The barcode is drawn as three stacked text rows of 18 units each, starting 1 unit below
        /// the top of a 320 by 56 white box centred on the field location.
        /// </summary>
        private const int _barCodeRowHeight = 18;
        private const int _barCodeRowsNum = 3;
        private const int _barCodeVMargin = 1;

        private const int _badgeRectWidth = 320;
        private const int _badgeRectHeight = 56;

        #endregion

        #region *Fonts*

        private static readonly Font _defaultFieldFont = new Font("Times New Roman", 12);
        private static readonly Font _barCodeFont = new Font("Code128bWin", 10);

        #endregion

        #region *Properties*

        public static int BadgeWidth { get { return _badgeWidth; } }
        public static int BadgeHeight { get { return _badgeHeight; } }
        public static ImageLayout DefaultBgImageLayout { get { return _defaultBgImageLayout; } }
        public static Font DefaultFieldFont { get { return _defaultFieldFont; } }

        #endregion

        #region *Drawing Process*
        
        #region *Print*

        /// <summary>
        /// rowNum is captured by the PrintPage handler and carries over between pages. BeginPrint
        /// resets it, so printing the same document a second time starts again at the first row.
        /// </summary>
        public static PrintDocument Print(DataTable badges, IDictionary settings, bool preview)
        {
            int rowNum = 0;

            PrintDocument doc = new PrintDocument();
            doc.BeginPrint += (sender, e) => { rowNum = 0; };

            // This is only a starting value: each PrintPage call refreshes it from the page being
            // printed, so a paper or printer chosen in the dialog is taken into account.
            float printableAreaHeight = doc.DefaultPageSettings.PrintableArea.Height;

            doc.PrintPage += (sender, e) =>
                {
                    printableAreaHeight = e.PageSettings.PrintableArea.Height;
                    int colNum = 0; // номер бейджа на текущей странице
                    int vOffset;
                    // Fills a page from the top down: positions 0 and 1 share a line, 2 and 3 the
                    // next, with vOffset growing by 200 per line. A badge is placed while vOffset
                    // plus 340 fits the printable height. For a height of 1100, lines start at 0,
                    // 200, 400 and 600, and the next line at 800 fails (1140), so the page holds 8
                    // badges.
                    while (rowNum < badges.Rows.Count && (vOffset = (colNum / 2) * _badgeHeight) + _badgeWidth <= printableAreaHeight)
                    {
                        // Even positions go in the left column; odd ones go one badge width (340)
                        // to the right.
                        int hOffset = colNum % 2 == 0 ? 0 : _badgeWidth;
                        DrawBadge(e.Graphics, hOffset, vOffset, badges.Rows[rowNum++], settings);

                        colNum++;
                    }

                    // Rows left over request another page, and the next PrintPage call continues
                    // from the shared rowNum.
                    e.HasMorePages = rowNum < badges.Rows.Count;
                };

            // In preview mode nothing is printed; the prepared document is only returned to the
            // caller.
            if (!preview)
                PrintDoc(doc);
            return doc;
        }

        #endregion

        #region *Badge*
        /// <summary>
        /// Рисует бейдж
        /// </summary>
        /// <param name="graph">холст</param>
        /// <param name="hOffset">горизонтальные координаты бейджа на полотне</param>
        /// <param name="vOffset">вертикальные координаты бейджа на полотне</param>
        /// <param name="row">запись с информацией о ФИО, штрих-коде</param>
        /// <param name="settings">базовые найстроки: текст текста</param>
        public static void DrawBadge(Graphics graph, int hOffset, int vOffset, DataRow row, IDictionary settings)
        {
            DrawBadge(graph, hOffset, vOffset, _badgeWidth, _badgeHeight, row, settings);
        }

        private static void DrawBadge(Graphics graph, int hOffset, int vOffset, int badgeWidth, int badgeHeight, DataRow row, IDictionary settings)
        {
            // определяем параметры фонового изображения
            string bgImageFilename = (string)settings["bgImageFilename"];
            // A missing (null) layout entry falls back to Stretch; a non-null value must be an
            // ImageLayout, or the cast throws.
            ImageLayout bgImageLayout = settings["bgImageLayout"] != null
                ? (ImageLayout)settings["bgImageLayout"]
                : ImageLayout.Stretch;

            // текстовые поля
            DataTable fieldsSettings = (DataTable)settings["fields"];

            // рисуем фон
            DrawBackground(graph, hOffset, vOffset, badgeWidth, badgeHeight, bgImageFilename, bgImageLayout);
            // рисуем текстовые поля
            DrawTextFields(graph, hOffset, vOffset, row, fieldsSettings);
            // рисуем границу вырезки
            Brush shadow = new SolidBrush(Color.Black);
            // The border is drawn last so it stays visible over the background image.
            graph.DrawRectangle(new Pen(shadow), new Rectangle(hOffset, vOffset, badgeWidth, badgeHeight));
        }

        #region Fields

        private static void DrawTextFields(Graphics graph, int hOffset, int vOffset, DataRow row, DataTable fieldsSettings)
        {
            // Without a data row or a field table, the badge keeps only its background and border.
            if (row == null || fieldsSettings == null) return;

            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            foreach (DataRow fieldSettings in fieldsSettings.Rows)
            {
                // в зависимости от источника данных рисуем соовт-ую информацию
                string name = (string)fieldSettings["NAME"];
                // These casts need NAME and SAMPLE_VALUE to hold strings and FROM_DB and VISIBLE
                // to hold bools; a DBNull in any of them throws InvalidCastException.
                string sampleValue = (string)fieldSettings["SAMPLE_VALUE"];
                bool fromDb = (bool)fieldSettings["FROM_DB"];

                if (!(bool)fieldSettings["VISIBLE"])
                    continue;

                // A database field whose column is absent from the badge row is skipped rather
                // than failing on row[name]; a database field with an empty SAMPLE_VALUE is also
                // skipped.
                if (row.Table.Columns.IndexOf(name) == -1 && fromDb)
                    continue;

                if (fromDb)
                {
                    if (String.IsNullOrEmpty(sampleValue)) continue;
                    
                    // Convert.ToString turns a DBNull cell into an empty string, so a null value
                    // draws nothing visible instead of throwing.
                    string value = Convert.ToString(row[name]);
                    DrawString(graph, hOffset, vOffset, value, fieldSettings);
                }

                else if (name == "BAR_CODE")
                {
                    // The barcode is drawn only when the row has a non-null BAR_CODE column, and
                    // the value must be a string for the cast below.
                    if (row.Table.Columns.IndexOf(name) == -1 || row.IsNull(name))
                        continue;
                    DrawBarCode(graph, hOffset, vOffset, (string)row["BAR_CODE"], LocationFromSettings(fieldSettings));
                }
                else if (name == "BADGE_PRINT_DATE")
                {
                    // Uses the current date, not a value from the row, formatted as
                    // day.month.four-digit year behind a Russian label.
                    string bds = String.Format("Дата печати: {0:dd.MM.yyyy}", DateTime.Now);
                    DrawString(graph, hOffset, vOffset, bds, fieldSettings);
                }
            }
        }

        /// <summary>
        /// LOCATION_X and LOCATION_Y must hold boxed int values; a long or a DBNull there throws
        /// InvalidCastException on unboxing.
        /// </summary>
        private static Point LocationFromSettings(DataRow fieldSettings)
        {
            return new Point((int)fieldSettings["LOCATION_X"], (int)fieldSettings["LOCATION_Y"]);
        }

        private static void DrawString(Graphics graph, int hOffset, int vOffset, string value, DataRow fieldSettings)
        {
            Brush brush = new SolidBrush(Color.Black);
            Point loc = LocationFromSettings(fieldSettings);
            // A FONT cell that does not hold a Font, including DBNull, falls back to Times New
            // Roman 12.
            Font font = fieldSettings["FONT"] as Font ?? _defaultFieldFont;

            StringFormat format = StringFormat.GenericDefault;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // The location marks the centre of the text. The box starts at the badge corner and is
            // twice as wide and high as the location, so centred alignment puts the text's centre
            // at hOffset + X, vOffset + Y. Example: X 170 and Y 40 give a 340 by 80 box centred
            // 170 across and 40 down.
            Rectangle bounds = new Rectangle(hOffset, vOffset, 2 * loc.X, 2 * loc.Y);

            graph.DrawString(value, font, brush, bounds, format);
        }

        #endregion

        #region BarCode

        public static void DrawBarCode(Graphics graph, string barCode, Point location)
        {
            DrawBarCode(graph, 0, 0, barCode, location);
        }

        private static void DrawBarCode(Graphics graph, int hOffset, int vOffset, string barCode, Point location)
        {
            Brush white = new SolidBrush(Color.White);
            Brush brush = new SolidBrush(Color.Black);
            // The white box blanks the background under the barcode. Example: with offsets 0 and
            // location (170, 150), the box spans x 10 to 330 and y 122 to 178.
            Rectangle bounds = new Rectangle(hOffset + location.X - _badgeRectWidth / 2, vOffset + location.Y - _badgeRectHeight / 2, _badgeRectWidth, _badgeRectHeight);
            graph.DrawRectangle(new Pen(white), bounds);
            graph.FillRectangle(white, bounds);

            StringFormat format = StringFormat.GenericTypographic;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // Each row spans twice location.X from the badge's left edge, so centred alignment
            // places the code horizontally on X.
            Rectangle textArea = new Rectangle { Width = 2 * location.X, Height = _barCodeRowHeight };
            for (int i = 0; i < _barCodeRowsNum; i++)
            {
                // Rows start 1 unit below the box top and step down by 18: for location Y 150 they
                // start at 123, 141 and 159, and the last ends at 177, inside the box that ends at
                // 178.
                textArea.Location = new Point(hOffset, vOffset + location.Y - _badgeRectHeight / 2 + _barCodeVMargin + i * _barCodeRowHeight);
                graph.DrawString(barCode, _barCodeFont, brush, textArea, format);
            }
        }

        #endregion

        #region Background

        public static void DrawBackground(Graphics graph, Image bgImage, ImageLayout bgImageLayout)
        {
            DrawBackground(graph, 0, 0, _badgeWidth, _badgeHeight, bgImage, bgImageLayout);
        }

        /// <summary>
        /// Рисует фоноое изображение
        /// </summary>
        /// <param name="graph">холст</param>
        /// <param name="bgImageFilename">имя файла, содержащего фоновое изображение</param>
        /// <param name="bgImageLayout">размещение фонового изображения</param>
        private static void DrawBackground(Graphics graph, int hOffset, int vOffset, int badgeWidth, int badgeHeight, string bgImageFilename, ImageLayout bgImageLayout)
        {
            // A null or empty file name means no background. Otherwise the image is loaded from
            // disk for this one badge and disposed after drawing, and a missing or unreadable file
            // makes Image.FromFile throw.
            if (!String.IsNullOrEmpty(bgImageFilename))
            {
                using (Image bgImage = Image.FromFile(bgImageFilename))
                {
                    DrawBackground(graph, hOffset, vOffset, badgeWidth, badgeHeight, bgImage, bgImageLayout);
                }
            }
        }

        private static void DrawBackground(Graphics graph, int hOffset, int vOffset, int badgeWidth, int badgeHeight, Image bgImage, ImageLayout bgImageLayout)
        {
            if (bgImage != null)
            {
                Rectangle bounds = new Rectangle(hOffset, vOffset, badgeWidth, badgeHeight);

                // Layouts other than Stretch, Center and Tile, such as None or Zoom, draw no
                // background.
                switch (bgImageLayout)
                {
                    case ImageLayout.Stretch:
                        graph.DrawImage(bgImage, bounds);
                        break;
                    case ImageLayout.Center:
                        // Center first composes the image onto a badge-sized bitmap, then copies
                        // that bitmap unscaled into the badge, so anything outside the badge is
                        // clipped.
                        using (Bitmap resized = new Bitmap(badgeWidth, badgeHeight))
                        {
                            using (Graphics copygr = Graphics.FromImage(resized))
                            {
                                // Shifts are clamped at 0, so an image larger than the badge is
                                // anchored at the top-left and cut off on the right and bottom.
                                // Example: a 200 by 100 image in a 340 by 200 badge gets shifts of
                                // 70 and 50.
                                int x_shift = (badgeWidth - bgImage.Size.Width) / 2; if (x_shift < 0) x_shift = 0;
                                int y_shift = (badgeHeight - bgImage.Size.Height) / 2; if (y_shift < 0) y_shift = 0;
                                Rectangle area = new Rectangle(x_shift, y_shift, bgImage.Size.Width, bgImage.Size.Height);
                                copygr.DrawImageUnscaledAndClipped(bgImage, area);
                            }

                            graph.DrawImageUnscaledAndClipped(resized, bounds);
                        }
                        break;
                    case ImageLayout.Tile:
                        TextureBrush tb = new TextureBrush(bgImage);
                        graph.FillRectangle(tb, bounds);
                        break;
                }
            }
        }

        #endregion
        
        #region Print Utils

        public static void PrintDoc(PrintDocument doc)
        {
            // Printing happens only when the user confirms the dialog; cancelling leaves the
            // document unprinted.
            PrintDialog dlg = new PrintDialog { UseEXDialog = true, Document = doc };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    doc.Print();
                }
                catch (InvalidPrinterException)
                {
                    // An unavailable printer is reported in a message box; other exceptions from
                    // Print propagate to the caller.
                    MessageBox.Show("Выбранный принтер недоступен", "Ошибка печати бейджей",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
        
        #endregion
        
        #endregion
    }
}
