using System.Windows.Forms;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class KeyboardScannerProcessorTests
    {
        // The cash desk reads a recipe barcode from this buffer: it must follow the key codes
        // (not the keyboard layout), keep the case Shift gives, and drop what Backspace erased.
        [Fact]
        public void BufferFollowsKeyCodesShiftAndBackspace()
        {
            var scanner = new KeyboardScannerProcessor(true);
            foreach (Keys key in new[] { Keys.A | Keys.Shift, Keys.B, Keys.D1, Keys.OemMinus, Keys.NumPad7,
                                         Keys.X, Keys.Back, Keys.C | Keys.Control, Keys.ShiftKey | Keys.Shift })
                scanner.ProcessKey(key);

            Assert.Equal("Ab1-7", scanner.Buffer);
            scanner.EmptyBuffer();
            Assert.Equal("", scanner.Buffer);
        }
    }
}
