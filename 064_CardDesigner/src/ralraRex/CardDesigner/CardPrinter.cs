/*
 * Renders each row of a DataTable as a card laid out by a template, two cards side by side, as
 * many lines of cards per page as fit the printable height. Print copies the card size from the
 * template into instance fields, which all drawing methods read, so DrawCard and the private
 * drawing methods need Print to have run first. Print then builds a PrintDocument whose PrintPage
 * handler walks the rows with a counter kept across pages. Each card goes through DrawCard:
 * background, then fields, then border. Unless preview is asked for, the document goes through a
 * print dialog, and it is returned either way.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Text;

#endregion

namespace ralraRex.CardDesigner
{
    public class CardPrinter
    {
        #region Private members

        private const ImageLayout _defaultBgImageLayout = ImageLayout.Stretch;

        /// <summary>
        /// Used by DrawString for any field whose FONT is null.
        /// </summary>
        private static readonly Font _defaultFieldFont = new System.Drawing.Font("Times New Roman", 12);
        private static readonly Font _barCodeFont = new Font("Code128bWin", 10);
        /// <summary>
        /// Barcode rows are 18 px high and there are three of them, 54 px in all, which fits inside
        /// the 56 px white box set up in Print.
        /// </summary>
        private const int _barCodeRowHeight = 18;
        private const int _barCodeRowsNum = 3;
        private const int _barCodeVMargin = 1;

        /// <summary>
        /// Set by Print from the template and read by the drawing methods for borders, clearing and
        /// background size; they stay zero until Print is called.
        /// </summary>
        private int _cardWidth;
        private int _cardHeight;
        /// <summary>
        /// Size of the white box cleared behind a barcode: card width minus 20, and a fixed 56 px
        /// height.
        /// </summary>
        private int _cardRectWidth;
        private int _cardRectHeight;

        #endregion
       
        #region Public properties

        public static ImageLayout DefaultBgImageLayout
        {
            get
            {
                return _defaultBgImageLayout;
            }
        }

        public static Font DefaultFieldFont
        {
            get
            {
                return _defaultFieldFont;
            }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Sets the card geometry, wires the page handlers and either prints through the dialog or
        /// returns the document unprinted so the caller can preview it.
        /// </summary>
        public PrintDocument Print(DataTable cards, CARD_TEMPLATE template, bool preview)
        {
            // инициализируем размеры карточки на печати
            _cardWidth = template.CARD_WIDTH;
            _cardHeight = template.CARD_HEIGHT;
            // For example, a card 340 px wide gives a 320 px wide barcode box.
            _cardRectWidth = _cardWidth - 20;
            _cardRectHeight = 56;

            // готовим документ к печати
            PrintDocument doc = new PrintDocument();
            // Both handlers capture this counter, so it carries over from one PrintPage call to
            // the next. BeginPrint resets it so that printing the same document again, for example
            // after a preview, starts from the first row.
            int rowNum = 0;
            doc.BeginPrint += delegate (object sender, PrintEventArgs e) { rowNum = 0; };
            // The printable height is taken from the settings of each page as it is printed, so it
            // follows the printer and paper the user picks in the dialog.
            float printableAreaHeight = doc.DefaultPageSettings.PrintableArea.Height;
            doc.PrintPage += delegate (object sender, PrintPageEventArgs e)
            {
                printableAreaHeight = e.PageSettings.PrintableArea.Height;
                // Counts the cards placed on the current page only.
                int newRowIndex = 0;

                int y;
                // Cards fill two columns, and the line index is newRowIndex / 2. With a card
                // height of 200 and a printable height of 1000, indices 0 to 9 get y from 0 to
                // 800. Index 10 would need y = 1000 and a bottom of 1200, so ten cards fit per
                // page.
                while (rowNum < cards.Rows.Count && (y = newRowIndex / 2 * _cardHeight) + _cardHeight <= printableAreaHeight)
                {
                    // Even indices go in the left column at x 0, odd ones at x equal to the card
                    // width.
                    int x = (newRowIndex % 2 == 0) ? 0 : _cardWidth;
                    DrawCard(e.Graphics, x, y, cards.Rows[rowNum++], template);
                    newRowIndex++;
                }

                // Requests another page while unprinted rows remain.
                e.HasMorePages = (rowNum < cards.Rows.Count);
            };

            if (!preview)
            {
                PrintDoc(doc);                
            }

            return doc;
        }

        public void DrawCard(Graphics graph, int hOffset, int vOffset, DataRow row, CARD_TEMPLATE template)
        {
            if (template == null)
            {
                throw new ArgumentNullException("Не задан шаблон печатаемой карточки");
            }

            // The border is drawn last so that neither the background nor the text covers it.
            DrawBackground(graph, hOffset, vOffset, template.BG_IMAGE_FILENAME, template.BG_IMAGE_LAYOUT);

            DrawTextFields(graph, hOffset, vOffset, row, template.FIELDS);

            graph.DrawRectangle(Pens.Black, new Rectangle(hOffset, vOffset, _cardWidth - 1, _cardHeight - 1));
        }

        #endregion

        #region Private methods

        private void DrawTextFields(Graphics graph, int hOffset, int vOffset, DataRow row, List<CARD_FIELD> fields)
        {
            // A missing row, a detached row or no field list leaves the card with only its
            // background and border.
            if (row == null || row.Table == null || fields == null)
            {
                return;
            }

            graph.TextRenderingHint = TextRenderingHint.AntiAlias;

            foreach (CARD_FIELD field in fields)
            {
                if (!field.VISIBLE)
                {
                    continue;
                }

                // Only database-backed fields need a matching column. The special fields BAR_CODE
                // and CARD_PRINT_DATE get past this check.
                if (row.Table.Columns.IndexOf(field.NAME) == -1 && (field.FROM_DB))
                {
                    // игнорируем неизвестные поля
                    continue;
                }

                if (field.FROM_DB)
                {
                    // A database field with an empty SAMPLE_VALUE is left off the card.
                    if (string.IsNullOrEmpty(field.SAMPLE_VALUE))
                    {
                        continue;
                    }

                    // Convert.ToString turns a DBNull cell into an empty string.
                    string value = Convert.ToString(row[field.NAME]);
                       
                    DrawString(graph, hOffset, vOffset, value, field);
                }
                else if (field.NAME == "BAR_CODE")
                {
                    // The barcode text comes from a column of the same name; the card has no
                    // barcode if that column is missing or null. The cast needs a string column.
                    if (row.Table.Columns.IndexOf(field.NAME) == -1 || row.IsNull(field.NAME))
                    {
                        continue;
                    }
                    DrawBarCode(graph, hOffset, vOffset, (string)(row[field.NAME]), LocationFromSettings(field));
                }
                else if (field.NAME == "CARD_PRINT_DATE")
                {
                    // The date is taken when the page is drawn, not from the row. Any other
                    // non-database field name draws nothing.
                    string value = string.Format("Дата печати: {0}", DateTime.Now.ToString("dd.MM.yyyy"));
                    DrawString(graph, hOffset, vOffset, value, field);
                }
            }
        }

        private static Point LocationFromSettings(CARD_FIELD field)
        {
           // The field's X and Y are the point on which text or a barcode is centred, relative to
           // the card's top-left corner.
           return new Point(field.LOCATION_X, field.LOCATION_Y);
        }

        private void DrawString(Graphics graph, int hOffset, int vOffset, string value, CARD_FIELD field)
        {
            Point location = LocationFromSettings(field);

            Font font = field.FONT != null ? field.FONT : _defaultFieldFont;

            StringFormat format = StringFormat.GenericTypographic;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // The rectangle starts at the card corner and is twice the location, so centred text
            // lands on the location. Location (100, 50) gives a 200x96 box with its centre at
            // (100, 48), which is 2 px higher.
            Rectangle rect = new Rectangle(hOffset, vOffset, 2 * location.X, 2 * location.Y-4);
            
            graph.DrawString(value, font, Brushes.Black, rect, format);
            // GenericTypographic does not clip, so long text can run past the rectangle. The tail
            // is painted over afterwards.
            ClearLongStringTale(graph, rect);
        }

        private void ClearLongStringTale(Graphics graph, Rectangle rect)
        {
            // Whites out the part of the layout rectangle that lies beyond the card's width or
            // height. A 340 px card with location X 200 has a 400 px rectangle, so a 60 px strip
            // from offset plus 340 is filled.
            if (rect.Width > _cardWidth)
            {
                Rectangle r = new Rectangle(rect.Left+_cardWidth, rect.Top,
                                            rect.Width - _cardWidth, rect.Height);
                graph.FillRectangle(Brushes.White, r);
                graph.DrawRectangle(Pens.White, r);
            }

            if (rect.Height > _cardHeight)
            {
                Rectangle r = new Rectangle(rect.Left, rect.Top + _cardHeight,
                                            rect.Width, rect.Height - _cardHeight);
                graph.FillRectangle(Brushes.White, r);
                graph.DrawRectangle(Pens.White, r);
            }
        }

        public void DrawBarCode(Graphics graph, string barCode, Point location)
        {
            // Draws with no card offset, for a surface that shows a single card at its origin.
            DrawBarCode(graph, 0, 0, barCode, location);
        }

        private void DrawBarCode(Graphics graph, int hOffset, int vOffset, string barCode, Point location)
        {
            // White box centred on the location. A 340 px card with location (170, 150) clears
            // 320x56 from (10, 122).
            Rectangle rect = new Rectangle(hOffset + location.X - _cardRectWidth / 2, vOffset + location.Y - _cardRectHeight/2, _cardRectWidth, _cardRectHeight);
            graph.DrawRectangle(Pens.White, rect);
            graph.FillRectangle(Brushes.White, rect);

            StringFormat format = StringFormat.GenericTypographic;
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            Rectangle r = new Rectangle();
            // As in DrawString, the width is twice location.X so that centred text sits on
            // location.X.
            r.Width = 2 * location.X;
            r.Height = _barCodeRowHeight;
            for (int i = 0; i < _barCodeRowsNum; i++)
		    {
                // The same barcode text is drawn in three stacked rows, 1, 19 and 37 px below the
                // box top, and the last row ends at 55 inside the 56 px box.
                r.Location = new Point(hOffset, vOffset + location.Y - _cardRectHeight / 2 + 1 + i * _barCodeRowHeight);
                graph.DrawString(barCode, _barCodeFont, Brushes.Black, r, format);
		    }
        }

        public static void DrawBackground(Graphics graph, int cardWidth, int cardHeight, Image bgImage, ImageLayout bgImageLayout)
        {
            DrawBackground(graph, 0, 0, cardWidth, cardHeight, bgImage, bgImageLayout);
        }

        private void DrawBackground(Graphics graph, int hOffset, int vOffset, string bgImageFilename, ImageLayout bgImageLayout)
        {
            // An empty file name draws nothing here, not even a white fill. The image is disposed
            // as soon as it has been drawn.
            if (!string.IsNullOrEmpty(bgImageFilename))
            {
                using (Image img = Image.FromFile(bgImageFilename))
                {
                    DrawBackground(graph, hOffset, vOffset, _cardWidth, _cardHeight, img, bgImageLayout);
                }
            }
        }

        private static void DrawBackground(Graphics graph, int hOffset, int vOffset, int cardWidth, int cardHeight, Image bgImage, ImageLayout bgImageLayout)
        {
            // рисуем задний фон
            if (bgImage != null)
            {
                // One pixel smaller, so the right and bottom edges stay inside the card.
                Rectangle cardRect = new Rectangle(hOffset, vOffset, cardWidth - 1, cardHeight - 1);
                switch (bgImageLayout)
                {
                    case ImageLayout.Stretch:
                        graph.DrawImage(bgImage, cardRect);
                        break;
                    case ImageLayout.Center:
                        // The image is centred on a card-sized bitmap. Offsets are clamped to 0,
                        // so an oversized image shows its top-left part. A 340x200 card with a
                        // 100x50 image puts it at (120, 75).
                        Bitmap bg = new Bitmap(cardWidth, cardHeight);

                        using (Graphics g = Graphics.FromImage(bg))
                        {
                            int x = (cardWidth - bgImage.Size.Width) / 2;
                            if (x < 0)
                            {
                                x = 0;
                            }
                            int y = (cardHeight - bgImage.Size.Height) / 2;
                            if (y < 0)
                            {
                                y = 0;
                            }
                            Rectangle rect = new Rectangle(x, y,  bgImage.Size.Width, bgImage.Size.Height);
                            g.DrawImageUnscaledAndClipped(bgImage, rect);
                        }

                        graph.DrawImageUnscaledAndClipped(bg, cardRect);
                        break;
                    case ImageLayout.Tile:
                        // The brush repeats the image to fill the card rectangle.
                        TextureBrush br = new TextureBrush(bgImage);
                        graph.FillRectangle(br, cardRect);
                        break;
                    // Other layouts, such as None and Zoom, draw no image.
                    default:
                        break;
                }
            }
            else
            {
                // Graphics.Clear whitens the whole drawing surface, not just this card's
                // rectangle.
                graph.Clear(Color.White);
            }

            // рамку рисуем рисуем всегда последней, чтобы она не перерисовывалась задним фоном
            graph.DrawRectangle(Pens.Black, new Rectangle(hOffset, vOffset, cardWidth - 1, cardHeight - 1));
        }

        /// <summary>
        /// Prints only when the dialog returns OK. An unavailable printer is reported in a message
        /// box, and other exceptions propagate to the caller.
        /// </summary>
        public static void PrintDoc(PrintDocument doc)
        {
            PrintDialog dlg = new PrintDialog();
            dlg.UseEXDialog = true;
            dlg.Document = doc;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    doc.Print();
                }
                catch (InvalidPrinterException)
                {
                    MessageBox.Show("Выбранный принтер недоступен", "Ошибка печати бейджей", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion
    }
}
