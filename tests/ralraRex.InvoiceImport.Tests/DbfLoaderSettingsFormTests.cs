using System.Windows.Forms;
using ralraRex.Dictionary.Client;
using Xunit;

namespace ralraRex.InvoiceImport.Tests
{
	/// <summary>
	/// The DBF loader's mapping form (249), which the supplier's loader settings editor (081) creates
	/// from GenericDBFLoader.dll by name.
	/// </summary>
	public class DbfLoaderSettingsFormTests
	{
		[Fact]
		public void SettingsEditorCreatesTheDbfMappingFormByFileName()
		{
			IXmlMapperForm form = InvoiceLoaderSettingsEditor.GetForm("GENERIC_DBF_LOADER");

			Assert.Equal("GenericDBFLoader.DbfMapperForm", form.GetType().FullName);
			((Form)form).Dispose();
		}
	}
}
