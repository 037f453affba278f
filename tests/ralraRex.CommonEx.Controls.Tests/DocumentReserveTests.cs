using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;
using Xunit;

namespace ralraRex.CommonEx.Controls.Tests
{
	/// <summary>
	/// The reserve takes what a line asks for within what is accessible, and only documents that
	/// reserve can be reserved.
	/// </summary>
	public class DocumentReserveTests
	{
		[Fact]
		public void ReserveIsTheQuantityWithinWhatIsAccessible()
		{
			Assert.Equal(4m, DocumentReserve_BL.Reserved(10m, 4m));
			Assert.Equal(3m, DocumentReserve_BL.Reserved(3m, 4m));
			Assert.Equal(0m, DocumentReserve_BL.Reserved(3m, -2m));
			Assert.Throws<ArgumentException>(() => new ralraRex.CommonEx.Base.ObjectController.DocumentReserve().ActualCurrentReserve(new object()));
		}

		[Fact]
		public void HighlightingSurvivesTheSettingsXml()
		{
			TextItem item = new TextItem(Color.Yellow, Color.Red, null);
			XmlDocument doc = new XmlDocument();
			XmlNode node = doc.AppendChild(doc.CreateElement("TextItemSettings"));
			item.Serialize(node);
			TextItem read = TextItem.Deserialize(node);
			DataGridViewCellStyle style = new DataGridViewCellStyle { BackColor = Color.White, ForeColor = Color.Black };

			read.Apply(style);
			Assert.Equal(Color.Yellow.ToArgb(), style.BackColor.ToArgb());
			Assert.Equal(Color.Red.ToArgb(), style.ForeColor.ToArgb());
			TextItem.Empty.Apply(style);
			Assert.Equal(Color.Red.ToArgb(), style.ForeColor.ToArgb());
		}
	}
}
