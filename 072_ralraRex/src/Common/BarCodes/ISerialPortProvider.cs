namespace ralraRex.Common.BarCodes
{
	public delegate void BarCodeScannedDelegate(object sender, BarCodeScannedEventArgs e);

	/// <summary>
	/// Provides access to a bar code scanner attached to a serial port.
	/// </summary>
	public interface ISerialPortProvider
	{
		string ComPort { get; set; }
		bool Open();
		void Close();
		void CloseAll();
		/// <summary>
		/// Takes the delegate type nested in CSerialPort, not the BarCodeScannedDelegate declared
		/// in this namespace.
		/// </summary>
		void Start(CSerialPort.BarCodeScannedDelegate subscriber);
	}
}
