using ralraRex.CommonEx.Controls;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// Scanned codes are checked against the kind of barcode the field expects.
	/// </summary>
	public class BarcodeTests
	{
		[Fact]
		public void Ean13NeedsItsCheckDigitAndTellsWhoseCodeItIs()
		{
			BarcodeBelongType belong;

			Assert.True(ralraRexBarcodeTextBox.IsValidBarcode("4600702002416", BarcodeType.EAN13, out belong));
			Assert.Equal(BarcodeBelongType.Standart, belong);
			Assert.False(ralraRexBarcodeTextBox.IsValidBarcode("4600702002417", BarcodeType.Barcode13, out belong));
			Assert.Equal(BarcodeBelongType.IsNotStandart, belong);
			Assert.True(ralraRexBarcodeTextBox.IsValidBarcode("2000000000015", BarcodeType.EAN13, out belong));
			Assert.Equal(BarcodeBelongType.Printed, belong);
			Assert.True(ralraRexBarcodeTextBox.IsValidBarcode("96385074", BarcodeType.HumanReadable, out belong));
			Assert.False(ralraRexBarcodeTextBox.IsValidBarcode("96385074", BarcodeType.EAN13, out belong));
		}

		[Fact]
		public void DataMatrixIsAGtinWithASerial()
		{
			BarcodeBelongType belong;

			Assert.True(ralraRexBarcodeTextBox.IsValidBarcode("010460070200241621ABCDEFGHIJKLM", BarcodeType.DataMatrix, out belong));
			Assert.False(ralraRexBarcodeTextBox.IsValidBarcode("010460070200241721ABCDEFGHIJKLM", BarcodeType.DataMatrix, out belong));
			Assert.True(ralraRexBarcodeTextBox.IsValidBarcode("любой текст", BarcodeType.Any, out belong));
		}
	}
}
