/*
 * Holds one printer's label-printing setup: the printer name, how many labels fit in each row and
 * column, four margin offsets, whether to print directly to a named port, and which printer type
 * to drive. The list of supported type names is static and shared by all instances, while the
 * other values belong to each instance.
 */
namespace ralraRex.InternalBarcoding
{
    public class PrinterSetting
    {
        #region VariaveisMembro

        private string _printerName;
        private int _entityInRow;
        private int _entityInColumn;
        /// <summary>
        /// Offsets are stored exactly as given, with no range check or unit conversion.
        /// </summary>
        private int _offsetLeft;
        private int _offsetRight;
        private int _offsetTop;
        private int _offsetBottom;
        private bool _directPrint;
        private string _portName;
        private string _printerType;

        /// <summary>
        /// PrinterTypes returns this same array instance, so changing an element here or through
        /// the property changes it for every reader.
        /// </summary>
        public static string[] _printerTypes = new string[] { "Zebra","EZ2"};

        #endregion


        #region PropriedadesPublicas
        public static string[] PrinterTypes
        {
            get
            {
                return _printerTypes;
            }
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


        #region CONTRUTORES


        /// <summary>
        /// Leaves every field at its default: null strings, zero counts and offsets, and
        /// DirectPrint false.
        /// </summary>
        public PrinterSetting()
        {
        }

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
        /// Sets only the name and grid size; the offsets, direct-print flag, port and type keep
        /// their defaults until set through their properties.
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
