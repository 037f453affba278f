/*
 * Holds one printer's label-sheet settings: name, labels per row and number of rows, four margin
 * offsets, a direct-port flag with its port name, and a printer type. PrinterSettingLoader stores
 * arrays of it as XML through the public read/write properties.
 */
namespace ralraRex.ARMDataExchanger.Barcode
{
    public class PrinterSetting
    {
        /// <summary>
        /// Static, so shared by every instance and skipped by XmlSerializer; PrinterTypes returns
        /// this same array object each time.
        /// </summary>
        public static string[] _printerTypes = new string[] { "Zebra", "EZ2" };


        #region Fields
        private string _printerName;
        //Количество этикеток в ряд
        private int _entityInRow;
        //Количество рядов
        private int _entityInColumn;
        //Смещение влево
        private int _offsetLeft;
        //Смещение вправо
        private int _offsetRight;
        //Смещение сверху
        private int _offsetTop;
        //Смещение снизу
        private int _offsetBottom;
        //Печать возможна напрямую в порт принтера
        private bool _directPrint;
        private string _portName;
        /// <summary>
        /// Any string is accepted here; nothing in this class checks it against PrinterTypes.
        /// </summary>
        private string _printerType;
        #endregion
        #region Properties
        public static string[] PrinterTypes
        {
            get { return _printerTypes; }
        }
        public string PrinterName
        {
            get { return _printerName; }
            set { _printerName = value; }
        }
        public int EntityInRow
        {
            get { return _entityInRow; }
            set { _entityInRow = value; }
        }
        public int EntityInColumn
        {
            get { return _entityInColumn; }
            set { _entityInColumn = value; }
        }
        public int OffsetLeft
        {
            get { return _offsetLeft; }
            set { _offsetLeft = value; }
        }
        public int OffsetRight
        {
            get { return _offsetRight; }
            set { _offsetRight = value; }
        }
        public int OffsetTop
        {
            get { return _offsetTop; }
            set { _offsetTop = value; }
        }
        public int OffsetBottom
        {
            get { return _offsetBottom; }
            set { _offsetBottom = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer in PrinterSettingLoader.Load needs this parameterless constructor; it
        /// leaves counts and offsets at 0, DirectPrint false and strings null until properties are
        /// set.
        /// </summary>
        public PrinterSetting()
        { }
        /// <summary>
        /// Указывает что можно печатать напрямую в порт принтера 
        /// </summary>
        public bool DirectPrint
        {
            get { return _directPrint; }
            set { _directPrint = value; }
        }
        public string DirectPortName
        {
            get { return _portName; }
            set { _portName = value; }
        }
        public string PrinterType
        {
            get { return _printerType; }
            set { _printerType = value; }
        }

        /// <summary>
        /// Sets only the name and grid size; offsets stay 0, DirectPrint false, and DirectPortName
        /// and PrinterType null.
        /// </summary>
        public PrinterSetting(string printerName, int entityInRow, int entityInColumn)
        {
            _printerName = printerName;
            _entityInRow = entityInRow;
            _entityInColumn = entityInColumn;
        }
        #endregion

    }
}
