// Stand-in for Atol.Drivers99.Fptr.IFptr/Fptr, the .NET wrapper of the ATOL fiscal-register driver 10.
// No device is attached on this machine: every command returns -1 and errorCode() answers
// LIBFPTR_ERROR_NO_CONNECTION with its description, as the driver reports a lost connection, so the
// drivers take their own error path. Parameters set for a command go nowhere (no device to take
// them); output parameters read back empty. Only the members the drivers call.
namespace Atol.Drivers99.Fptr
{
    public interface IFptr
    {
        int acceptMarkingCode();
        int applySingleSettings();
        int beginMarkingCodeValidation();
        int cancelMarkingCodeValidation();
        int cancelReceipt();
        int cashIncome();
        int cashOutcome();
        int checkDocumentClosed();
        int checkMarkingCodeValidationsReady();
        int close();
        int closeReceipt();
        int continuePrint();
        int cut();
        void destroy();
        int errorCode();
        string errorDescription();
        int fnQueryData();
        int getMarkingCodeValidationStatus();
        bool getParamBool(int paramId);
        byte[] getParamByteArray(int paramId);
        System.DateTime getParamDateTime(int paramId);
        double getParamDouble(int paramId);
        uint getParamInt(int paramId);
        string getParamString(int paramId);
        int getSettings();
        bool isOpened();
        int open();
        int openDrawer();
        int openReceipt();
        int openShift();
        int operatorLogin();
        int payment();
        int printBarcode();
        int printCliche();
        int printText();
        int queryData();
        int registration();
        int report();
        void setParam(int paramId, uint value);
        void setParam(int paramId, int value);
        void setParam(int paramId, double value);
        void setParam(int paramId, string value);
        void setParam(int paramId, bool value);
        void setParam(int paramId, System.DateTime value);
        void setParam(int paramId, byte[] value);
        void setSingleSetting(string key, string value);
        int utilFormTlv();
        int writeDateTime();
        int writeSalesNotice();
    }

    public class Fptr : IFptr
    {
        /// <summary>LIBFPTR_ERROR_NO_CONNECTION: нет связи с ККМ.</summary>
        private const int NoConnection = 2;

        private int _errorCode;

        private string _errorDescription = string.Empty;

        public int acceptMarkingCode()
        {
            return Absent();
        }

        public int applySingleSettings()
        {
            return Absent();
        }

        public int beginMarkingCodeValidation()
        {
            return Absent();
        }

        public int cancelMarkingCodeValidation()
        {
            return Absent();
        }

        public int cancelReceipt()
        {
            return Absent();
        }

        public int cashIncome()
        {
            return Absent();
        }

        public int cashOutcome()
        {
            return Absent();
        }

        public int checkDocumentClosed()
        {
            return Absent();
        }

        public int checkMarkingCodeValidationsReady()
        {
            return Absent();
        }

        public int close()
        {
            return Absent();
        }

        public int closeReceipt()
        {
            return Absent();
        }

        public int continuePrint()
        {
            return Absent();
        }

        public int cut()
        {
            return Absent();
        }

        /// <summary>
        /// Releases nothing in this stub; in the real wrapper destroy frees the driver instance,
        /// which must not be used afterwards.
        /// </summary>
        public void destroy()
        {
        }

        public int errorCode()
        {
            return _errorCode;
        }

        public string errorDescription()
        {
            return _errorDescription;
        }

        public int fnQueryData()
        {
            return Absent();
        }

        public int getMarkingCodeValidationStatus()
        {
            return Absent();
        }

        public bool getParamBool(int paramId)
        {
            return false;
        }

        public byte[] getParamByteArray(int paramId)
        {
            return new byte[0];
        }

        public System.DateTime getParamDateTime(int paramId)
        {
            return System.DateTime.MinValue;
        }

        public double getParamDouble(int paramId)
        {
            return 0;
        }

        public uint getParamInt(int paramId)
        {
            return 0;
        }

        public string getParamString(int paramId)
        {
            return string.Empty;
        }

        public int getSettings()
        {
            return Absent();
        }

        public bool isOpened()
        {
            return false;
        }

        public int open()
        {
            return Absent();
        }

        public int openDrawer()
        {
            return Absent();
        }

        public int openReceipt()
        {
            return Absent();
        }

        public int openShift()
        {
            return Absent();
        }

        public int operatorLogin()
        {
            return Absent();
        }

        public int payment()
        {
            return Absent();
        }

        public int printBarcode()
        {
            return Absent();
        }

        public int printCliche()
        {
            return Absent();
        }

        public int printText()
        {
            return Absent();
        }

        public int queryData()
        {
            return Absent();
        }

        public int registration()
        {
            return Absent();
        }

        public int report()
        {
            return Absent();
        }

        public void setParam(int paramId, uint value)
        {
        }

        public void setParam(int paramId, int value)
        {
        }

        public void setParam(int paramId, double value)
        {
        }

        public void setParam(int paramId, string value)
        {
        }

        public void setParam(int paramId, bool value)
        {
        }

        public void setParam(int paramId, System.DateTime value)
        {
        }

        public void setParam(int paramId, byte[] value)
        {
        }

        public void setSingleSetting(string key, string value)
        {
        }

        public int utilFormTlv()
        {
            return Absent();
        }

        public int writeDateTime()
        {
            return Absent();
        }

        public int writeSalesNotice()
        {
            return Absent();
        }

        /// <summary>Устройство не подключено: команда не выполнена.</summary>
        private int Absent()
        {
            _errorCode = NoConnection;
            _errorDescription = "Нет связи";
            return -1;
        }
    }
}
