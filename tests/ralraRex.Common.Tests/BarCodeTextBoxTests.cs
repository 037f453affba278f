/*
 * Feeds keystrokes to a form and checks that a BarCodeTextBox attached through Init splits them
 * into separate codes at each carriage return.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Common.BarCodes;
using Xunit;

namespace ralraRex.Common.Tests
{
	public class BarCodeTextBoxTests
	{
		private class ScanForm : Form
		{
			/// <summary>
			/// OnKeyPress is protected, so Scan raises it once per character, as a scanner typing
			/// into the form would.
			/// </summary>
			public void Scan(string keys)
			{
				foreach (char key in keys)
				{
					OnKeyPress(new KeyPressEventArgs(key));
				}
			}
		}

		[Fact]
		public void TwoQuickScansGiveTwoCodes()
		{
			using (var form = new ScanForm())
			using (var box = new BarCodeTextBox())
			{
				var codes = new List<string>();
				box.BarCodeScanned += (sender, e) => codes.Add(e.BarCode);
				box.Init(form);

				// Two codes, each ended by \r, arrive with no pause between them.
				form.Scan("4601234\r4609876\r");

				Assert.Equal(new[] { "4601234", "4609876" }, codes);
			}
		}
	}
}
