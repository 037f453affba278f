using System;
using ralraRex.KKMWrapper;
using Xunit;

namespace ralraRex.Drivers.Tests
{
    /// <summary>
    /// The cash register loads the driver named in its settings (assembly name) through KkmWrapper;
    /// with no device attached the driver's own check of the device's answer refuses the connection.
    /// One row per device library the drivers read their answer from.
    /// </summary>
    public class DriverConnectTests : IDisposable
    {
        public void Dispose()
        {
            KkmWrapper.Dispose();
        }

        [Theory]
        [InlineData("ralraRex.ARMCasher.Shtrih500", "Не удалось установить связь с ККМ: Нет связи с устройством")] // DrvFR: ResultCodeDescription
        [InlineData("ralraRex.ARMCasher.SPARK800TK", "OPOS_E_NOHARDWARE")] // OPOS: ResultCode through the driver's error table
        [InlineData("ralraRex.ARMCasher.AtolDriver_54FZ", "Нет связи с устройством")] // ATOL FprnM45: DeviceEnabled, ResultDescription
        [InlineData("ralraRex.ARMCasher.AtolDriver_v10", "Нет связи")] // ATOL driver 10: errorCode/errorDescription
        [InlineData("ralraRex.ARMCasher.MercuryDriver", "Нет связи с ККМ")] // Mercury: COM exception
        [InlineData("ralraRex.ARMCasher.VelvoNia.2.Data", "Не удалось установить связь с ККМ")] // XML protocol over the port
        public void DriverNamedInSettingsRefusesAbsentDevice(string driverAssembly, string message)
        {
            Exception ex = Assert.ThrowsAny<Exception>(() => KkmWrapper.InitComComponent(driverAssembly, null, "30", 115200, 3,
                "Аптека", "Спасибо", 0, null, true, false, 10, 1, "COM3"));

            Assert.Contains(message, ex.Message);
            Assert.Null(KkmWrapper.Driver);
        }
    }
}
