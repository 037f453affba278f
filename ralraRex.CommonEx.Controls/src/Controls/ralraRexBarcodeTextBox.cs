using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Поле для сканера штрихкодов, подключённого как клавиатура: быстрая серия знаков,
    /// закончившаяся Enter, - это скан. Скан (и Enter при SendDataRecivedOnEnter, и уход из поля
    /// при AutoValidating) отдаёт код событием DataReceived; при UseBarcodeValidation код,
    /// не подходящий под BarcodeType, не отдаётся. Последний скан запоминается в LastBarcode.
    /// </summary>
    public class ralraRexBarcodeTextBox : TextBox
    {
        /// <summary>
        /// Наибольший промежуток между знаками одного скана.
        /// </summary>
        private static readonly TimeSpan ScanKeyDelay = TimeSpan.FromMilliseconds(50);

        private const int MinScanLength = 4;

        private static string lastBarcode;

        private DateTime lastKey = DateTime.MinValue;
        private int quickKeys;
        private bool autoValidating;
        private string sentText;

        public ralraRexBarcodeTextBox()
        {
            BarcodeType = BarcodeType.Any;
        }

        public event ScannerDataReceivedHandler DataReceived;

        /// <summary>
        /// Клавиши-команды поля (Enter, стрелки ...) до их обычной обработки; обработчик,
        /// вернувший true, забирает клавишу.
        /// </summary>
        public event ProcessCmdKeyDelegate ProcessCmdKeyEvantHandler;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            ProcessCmdKeyDelegate handler = ProcessCmdKeyEvantHandler;
            if (handler != null && handler(ref msg, keyData))
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Последний считанный сканером код.
        /// </summary>
        public static string LastBarcode
        {
            get { return lastBarcode; }
        }

        public static void LastBarcode_Clear()
        {
            lastBarcode = null;
        }

        [DefaultValue(BarcodeType.Any)]
        public BarcodeType BarcodeType { get; set; }

        /// <summary>
        /// Отдавать код и тогда, когда пользователь набрал его сам и нажал Enter.
        /// </summary>
        public bool SendDataRecivedOnEnter { get; set; }

        /// <summary>
        /// Отдавать только коды, подходящие под BarcodeType.
        /// </summary>
        public bool UseBarcodeValidation { get; set; }

        /// <summary>
        /// Отдавать изменённый текст при уходе из поля.
        /// </summary>
        public virtual bool AutoValidating
        {
            get { return autoValidating; }
            set { autoValidating = value; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            DateTime now = DateTime.UtcNow;
            bool quick = now - lastKey <= ScanKeyDelay;
            lastKey = now;
            if (e.KeyChar == '\r')
            {
                bool scanned = quick && quickKeys + 1 >= MinScanLength;
                quickKeys = 0;
                base.OnKeyPress(e);
                e.Handled = true;
                if (scanned || SendDataRecivedOnEnter)
                    Send(scanned);
                return;
            }
            quickKeys = quick ? quickKeys + 1 : 0;
            base.OnKeyPress(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel && AutoValidating && Text != sentText)
                Send(false);
        }

        /// <summary>
        /// Отдаёт текущий текст как считанный код; false, если код не прошёл проверку.
        /// </summary>
        protected bool Send(bool scanned)
        {
            string code = Text.Trim();
            BarcodeBelongType belong;
            if (code.Length == 0 || (UseBarcodeValidation && !IsValidBarcode(code, BarcodeType, out belong)))
                return false;
            if (scanned)
                lastBarcode = code;
            sentText = Text;
            OnDataReceived(new ScannerDataReceivedEventArgs(code));
            return true;
        }

        protected virtual void OnDataReceived(ScannerDataReceivedEventArgs e)
        {
            if (DataReceived != null)
                DataReceived(e);
        }

        /// <summary>
        /// Подходит ли код под вид штрихкода; для кодов товара (EAN) - чей это код.
        /// </summary>
        public static bool IsValidBarcode(string code, BarcodeType type, out BarcodeBelongType belongType)
        {
            belongType = BarcodeBelongType.IsNotStandart;
            code = (code ?? string.Empty).Trim();
            if (code.Length == 0)
                return false;
            switch (type)
            {
                case BarcodeType.EAN13:
                    return IsEan(code, 13, out belongType);
                case BarcodeType.EAN:
                    return (code.Length == 8 || code.Length == 12 || code.Length == 13) && IsEan(code, code.Length, out belongType);
                case BarcodeType.Code128:
                    return code.All(c => c >= 32 && c < 127);
                case BarcodeType.DataMatrix:
                    return code.Length > 18 && code.StartsWith("01") && CheckDigitValid(code.Substring(2, 14))
                           && code.Substring(16, 2) == "21";
                default:
                    return true;
            }
        }

        /// <summary>
        /// Код EAN нужной длины с верной контрольной цифрой; код с префиксом 2 напечатан в аптеке.
        /// </summary>
        private static bool IsEan(string code, int length, out BarcodeBelongType belongType)
        {
            belongType = BarcodeBelongType.IsNotStandart;
            if (code.Length != length || !CheckDigitValid(code))
                return false;
            belongType = code[0] == '2' ? BarcodeBelongType.Printed : BarcodeBelongType.Standart;
            return true;
        }

        /// <summary>
        /// Контрольная цифра кодов GS1 (EAN-8, UPC-A, EAN-13, GTIN-14): цифры справа налево
        /// (без контрольной) берутся с весами 3 и 1.
        /// </summary>
        public static bool CheckDigitValid(string digits)
        {
            if (string.IsNullOrEmpty(digits) || digits.Length < 2 || !digits.All(char.IsDigit))
                return false;
            int sum = 0;
            for (int i = digits.Length - 2, weight = 3; i >= 0; i--, weight = 4 - weight)
                sum += (digits[i] - '0') * weight;
            return (10 - sum % 10) % 10 == digits[digits.Length - 1] - '0';
        }
    }
}
