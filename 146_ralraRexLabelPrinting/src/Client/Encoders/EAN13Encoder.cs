using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ralraRex.LabelPrinting.Client.Encoders
{
    /// <summary>
    /// Кодировщик штрих кода формата EAN13
    /// </summary>
    public class EAN13Encoder : EANEncoderBase
    {
        #region Параметры формата

        /// <summary>
        /// Массив со стилями кодирования
        /// </summary>
        protected readonly byte[,] _codeType = new byte[,] // символ / стиль
                                           {
			                                   {0,0,0,0,0,0},
                                               {0,0,1,0,1,1},
                                               {0,0,1,1,0,1},
                                               {0,0,1,1,1,0},
                                               {0,1,0,0,1,1},
                                               {0,1,1,0,0,1},
                                               {0,1,1,1,0,0},
                                               {0,1,0,1,0,1},
                                               {0,1,0,1,1,0},
                                               {0,1,1,0,1,0}
                                           };
        #endregion

        /// <summary>
        /// 11 guard and centre modules plus 7 modules for each of the 12 coded digits: 11 + 12*7 =
        /// 95 modules.
        /// </summary>
        public EAN13Encoder()
        {
            _barcodeBase = 13;
            _barCount = 11;
            _barCount += (_barcodeBase - 1) * 7;
        }

        /// <summary>
        /// Генерация штрих кода
        /// </summary>
        /// <param name="barcodeNumber">массив с цифрами</param>
        /// <param name="lineWidth">ширина линии</param>
        /// <param name="lineLength">длина линии</param>
        /// <param name="verticalRes">вертикальное разрешение изображения</param>
        /// <param name="horisontalRes">горизонтальное разрешение изображения</param>
        /// <returns>Готовое изображение</returns>
        public override Image GenImage(int[] barcodeNumber, 
                                       int lineWidth,
                                       int lineLength,
                                       int verticalRes, 
                                       int horisontalRes)
        {
            //оценка размера
	        Rectangle ImageRect = new Rectangle(0, 0, GetImageWidth(lineWidth) + lineWidth, lineLength);
	        // Сохраняем в переменных входные данные
	        // 1. Значения разрешения
            int hRes = horisontalRes;
            int vRes = verticalRes;
	        // 2. Используем оригинальную ширину/высоту. потом изменяем разрешение
	        // 3. Создаем объект картинки
	        decimal Scale = new decimal(1);
            Bitmap imageInstance = new Bitmap((int)((decimal)ImageRect.Width * Scale), (int)((decimal)ImageRect.Height * Scale));
            // Меняем разрешение
            imageInstance.SetResolution(hRes, vRes);
	        
            //Генерация текста штрихкода
	        string[] barcodeRaw = new string[_barcodeBase - 1];

	        // Разборка штрихкода
	        int firstDigit = barcodeNumber[0];
	        // The first digit is not drawn as bars. It only picks the coding style for each of the
	        // six left-hand digits.
	        int i = 0; // цифра в штрихкоде, меняется от 0 до 5

	        int j = 1; // номер символа, меняется от 1 до 7 (невключительно)
	        int m = 0; // цифра в штрихкоде, меняется от 0 до 5
	        int local_type;
	        while (i < _barcodeBase / 2)
	        {
		        // Выбор подходящего стиля кодирования символа
		        local_type = _codeType[firstDigit, i];

		        barcodeRaw[m] = _aValueArr[barcodeNumber[j], local_type];
		        i++;
		        j++;
		        m++;
	        }

	        // Digits 7 to 12 on the right always use style column 2.
	        while (j < _barcodeBase)
	        {
		        barcodeRaw[m] = _aValueArr[barcodeNumber[j], 2];
		        j++;
		        m++;
	        }

	        // Рендеринг штирх кода
	        Graphics imageGraphics = Graphics.FromImage(imageInstance);
	        // Drawing starts one line width in, as a quiet margin. The image is also one line
	        // width wider than the 95 modules.
	        int currentX = lineWidth;
            Brush brush1 = new SolidBrush(Color.Black);
            Brush brush2 = new SolidBrush(Color.White);
            Pen pen = new Pen(brush1, lineWidth);

	        imageGraphics.FillRectangle(brush2, ImageRect);

	        // 3.1 Рендер начала кода
            DrawSymbol("101", imageGraphics, ref currentX, pen, lineLength);

	        // 3.2 Левая часть кода
	        for (int k = 0; k < _barcodeBase / 2; k++)
                DrawSymbol(barcodeRaw[k], imageGraphics, ref currentX, pen, lineLength-lineLength/5);

	        // 3.3 Центральная часть
            DrawSymbol("01010", imageGraphics, ref currentX, pen, lineLength);

	        // 3.4 Правая часть кода
            for (int k = _barcodeBase / 2; k < _barcodeBase - 1; k++)
                DrawSymbol(barcodeRaw[k], imageGraphics, ref currentX, pen, lineLength - lineLength / 5);

	        // 3.5 Конец кода
            DrawSymbol("101", imageGraphics, ref currentX, pen, lineLength);

	        // Cleanup
            brush1.Dispose(); 
            brush2.Dispose();
            imageGraphics.Dispose();

	        return imageInstance;
        }

        /// <summary>
        /// Рисует штрихкод на определенном графике с учетом параметров.
        /// </summary>
        /// <param name="barcodeStr">Строка, описывающая штрихкод</param>
        /// <param name="lineWidth">Ширина линии</param>
        /// <param name="lineLength">Длина линии</param>
        /// <param name="g">Графический плоскость</param>
        /// <param name="rect">Прямоугольник, в рамках которого должен быть выведен ШК</param>
        /// <param name="font">Шрифот для печати подписи</param>
        /// <returns></returns>
        public override void DrawBarcodeOnGraphics(string barcodeStr, int lineWidth, int lineLength, Graphics g, Rectangle rect, Font font)
        {
            // Widths below one are raised to 1, so a rectangle narrower than 95 units still draws
            // bars, but they overflow it.
            if (lineWidth < 1) 
                lineWidth = 1;
            if (lineLength < 1)
                lineLength = 1;
            if (barcodeStr == null || barcodeStr == string.Empty)
                return;

            // Преобразуем в массив
            var barcodeNumber = new int[barcodeStr.Length];
            int n;
            for (n = 0; n < barcodeStr.Length; n++)
            {
                // Every character must be a digit. Anything else throws from Convert.ToInt32.
                barcodeNumber[n] = Convert.ToInt32(barcodeStr[n].ToString());
            }

	        // Подпись расположена внизу
            Rectangle captionRect = new Rectangle(rect.X,
                                                  rect.Y + rect.Height - font.Height,
                                                  rect.Width,
                                                  font.Height);
	        // Собственно штрихкод
            Rectangle barcodeRect = new Rectangle(rect.X + (rect.Width - lineWidth * _barCount) / 2,
                                                  rect.Y,
                                                  rect.Width - (rect.Width - lineWidth * _barCount),
                                                  rect.Height - font.Height);
	        
            //Генерация текста штрихкода
	        string[] barcodeRaw = new string[_barcodeBase - 1];

	        // Разборка штрихкода
	        int firstDigit = barcodeNumber[0];
	        int i = 0; // цифра в штрихкоде, меняется от 0 до 5

	        int j = 1; // номер символа, меняется от 1 до 7 (невключительно)
	        int m = 0; // цифра в штрихкоде, меняется от 0 до 5
	        
            int local_type;
	        // 13/2 = 6 iterations: j runs over digits 1 to 6 and m fills barcodeRaw[0..5].
	        while (i < _barcodeBase / 2)
	        {
		        // Выбор подходящего стиля кодирования символа
		        local_type = _codeType[firstDigit, i];

		        barcodeRaw[m] = _aValueArr[barcodeNumber[j], local_type];
		        i++;
		        j++;
		        m++;
	        }

	        while (j < _barcodeBase)
	        {
		        barcodeRaw[m] = _aValueArr[barcodeNumber[j], 2];
		        j++;
		        m++;
	        }

	        // Рендеринг штирх кода
	        int currentX = lineWidth;
            Brush brush1 = new SolidBrush(Color.Black);
            Brush brush2 = new SolidBrush(Color.White);
            Pen pen = new Pen(brush1, lineWidth);

            // Clears the whole rectangle to white, including the caption strip, before the bars
            // are drawn.
            g.FillRectangle(brush2, rect); 

	        // 3.1 Рендер начала кода
            DrawSymbol("101", g, barcodeRect, ref currentX, pen, lineLength);

	        // 3.2 Левая часть кода
	        for (int k = 0; k < _barcodeBase / 2; k++)
                DrawSymbol(barcodeRaw[k], g, barcodeRect, ref currentX, pen, lineLength - lineLength / 5);

	        // 3.3 Центральная часть
            DrawSymbol("01010", g, barcodeRect, ref currentX, pen, lineLength);

	        // 3.4 Правая часть кода
            for (int k = _barcodeBase / 2; k < _barcodeBase - 1; k++)
                DrawSymbol(barcodeRaw[k], g, barcodeRect, ref currentX, pen, lineLength - lineLength / 5);

	        // 3.5 Конец кода
            DrawSymbol("101", g, barcodeRect, ref currentX, pen, lineLength);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            g.DrawString(barcodeStr, font, brush1, captionRect, stringFormat);

            brush1.Dispose(); 
            brush2.Dispose();
        }

        protected override int GetImageWidth(int lineWidth)
        {
            int i;
            i = 11;
            i += (_barcodeBase - 1) * 7;
            return i * lineWidth;
        }

        /// <summary>
        /// The width is split evenly across 95 modules with integer division. Example: 300/95 = 3.
        /// </summary>
        public override void GetBarcodeLineParams(int imageWidth, int imageHeight, out int lineWidth, out int lineHeight)
        {
            lineHeight = imageHeight;
            lineWidth = imageWidth / _barCount;
        }
    }
}
