using System;
using System.IO;
using ralraRex.MetaData.Core;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    public class LicenseCheckerTests : IDisposable
    {
        private readonly string licenseFile = Path.Combine(Utils.AppDir(), "test.lic");

        public LicenseCheckerTests()
        {
            LicenseChecker.ThrowError = true;
        }

        public void Dispose()
        {
            if (File.Exists(licenseFile))
                File.Delete(licenseFile);
            LicenseChecker.ReloadLicenseFile();
        }

        [Fact]
        public void WithoutALicenseFileEverythingIsRefused()
        {
            Assert.Empty(LicenseChecker.GetLicenseFiles);
            LicenseChecker.ReloadLicenseFile();

            Assert.Null(LicenseChecker.License);
            Assert.False(LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia));
            Assert.False(LicenseChecker.TryModuleLicensed(LicensedProgramModules.AdminitrativePart));
            Assert.True(LicenseChecker.IsLicenseSupportExpired(DateTime.Today).Item1);
            Assert.Throws<LicenseException>(() => LicenseChecker.CheckLicense());
            Assert.Throws<LicenseException>(() => LicenseChecker.RegisterLicense(true));
            Assert.Throws<LicenseException>(() => LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook));
        }

        [Fact]
        public void AnUnsignedLicenseFileIsRefusedWhateverItGrants()
        {
            File.WriteAllText(licenseFile,
                "<License><CustomerOwner>Аптека</CustomerOwner><IgnoreSignature>true</IgnoreSignature>" +
                "<SupportExpireDate>2999-01-01</SupportExpireDate><Module>Gardelia</Module></License>");

            LicenseChecker.ReloadLicenseFile();

            Assert.Null(LicenseChecker.License);
            Assert.Contains("не подписана", LicenseChecker.LicenseError);
            Assert.False(LicenseChecker.TryModuleLicensed(LicensedModules.Gardelia));
            Assert.True(LicenseChecker.IsLicenseSupportExpired(DateTime.Today).Item1);
            // The file itself is still handed out as read (the update server passes it on).
            Assert.Equal("Аптека", LicenseChecker.GetLicenseFile().License.CustomerOwner);
        }
    }
}
