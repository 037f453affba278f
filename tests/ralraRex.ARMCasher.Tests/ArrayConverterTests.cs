using ralraRex.ARMCommon.IO;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    public class ArrayConverterTests
    {
        [Fact]
        public void ProtocolNumbersAndFrames()
        {
            Assert.Equal(new byte[] { 0xD2, 0x04, 0x00, 0x00, 0x00 }, ArrayConverter.ConvertToArrayX(12.34m, 5, 2));
            Assert.Equal(new byte[] { 0x00, 0x04, 0x8A }, ArrayConverter.ConvertToArrayReverse(0x048A, 3));

            byte[][] frames = ArrayConverter.Separate(new byte[] { 0x01, 0xFE, 0x02, 0x03, 0xFE, 0x04 }, 0xFE);

            Assert.Equal(2, frames.Length);
            Assert.Equal(new byte[] { 0xFE, 0x02, 0x03 }, frames[0]);
            Assert.Equal(new byte[] { 0xFE, 0x04 }, frames[1]);
        }
    }
}
