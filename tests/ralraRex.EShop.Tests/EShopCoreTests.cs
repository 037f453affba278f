/*
 * Checks two pieces of the shop core. Ean13CodeGenerator builds and validates 13-digit order
 * barcodes, and AppConfigNodeConfiguration reads node settings from a named configuration section.
 * The Config helper writes a throwaway config file so each test can supply its own section
 * contents.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using ralraRex.EShop.Actions.Order;
using ralraRex.EShop.Core.Infrastructure;
using Xunit;

namespace ralraRex.EShop.Tests
{
	public class EShopCoreTests
	{
		[Fact]
		public void OrderBarcodeIsEan13WithPrefixCrcAndCheckDigit()
		{
			var generator = new Ean13CodeGenerator();

			string code = generator.NewCode(1234);

			Assert.Equal(13, code.Length);
			Assert.StartsWith("1", code);
			// Characters 4 to 11 hold the number, zero-padded to eight digits: 1234 becomes
			// 00001234.
			Assert.Equal("00001234", code.Substring(4, 8));
			Assert.True(generator.CheckBarcode(code));
			// Raises the last digit by one modulo 10, so 9 becomes 0, and the code always differs
			// from the valid one in its check digit alone.
			string wrong = code.Substring(0, 12) + (char)('0' + (code[12] - '0' + 1) % 10);
			Assert.False(generator.CheckBarcode(wrong));
			// The string overload refuses "123" with ArgumentException.
			Assert.Throws<ArgumentException>(() => generator.NewCode("123"));
		}

		/// <summary>
		/// Declares NodeConfiguration as an AppSettingsSection, so settings are plain add key/value
		/// pairs, and opens the file through a mapped exe configuration instead of the test host's
		/// own config.
		/// </summary>
		private static Configuration Config(string settings)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>" +
				"<section name=\"NodeConfiguration\" type=\"System.Configuration.AppSettingsSection, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a\" />" +
				"</configSections><NodeConfiguration>" + settings + "</NodeConfiguration></configuration>");
			return ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
		}

		[Fact]
		public void NodeSettingsAreReadFromTheSectionAndTheNodeAddressIsRequired()
		{
			var node = new AppConfigNodeConfiguration(Config(
				"<add key=\"IdNode\" value=\"SHOP1\" /><add key=\"RequestTimeOut\" value=\"00:05:00\" /><add key=\"MaxErrorCount\" value=\"3\" />"),
				"NodeConfiguration");
			node.Load();

			Assert.Equal("SHOP1", node.IdNode);
			Assert.Equal(TimeSpan.FromMinutes(5), node.RequestTimeOut);
			Assert.Equal(3, node.MaxErrorCount);
			// RecoveryInterval is not in the section, so two minutes is the value Load applies by
			// default.
			Assert.Equal(TimeSpan.FromMinutes(2), node.RecoveryInterval);

			var empty = new AppConfigNodeConfiguration(Config("<add key=\"MaxErrorCount\" value=\"3\" />"), "NodeConfiguration");
			// Without IdNode, Load throws InvalidOperationException.
			Assert.Throws<InvalidOperationException>(() => empty.Load());
		}
	}
}
