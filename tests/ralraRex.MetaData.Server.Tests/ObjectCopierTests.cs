using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.MetaData.Server.Tests
{
	public class ObjectCopierTests
	{
		public class Line
		{
			public decimal Qty { get; set; }
		}

		public class Document
		{
			private readonly List<Line> kept = new List<Line>();

			public Document()
			{
				Logic = new object();
			}

			public string Name { get; set; }

			public List<Line> Lines { get; set; }

			public List<Line> Kept
			{
				get { return kept; }
			}

			[IgnoreCopy]
			public object Logic { get; private set; }

			public Dictionary<string, int> Margins { get; set; }
		}

		[Fact]
		public void CloneCopiesValuesAndListsButNotIgnoredPropertiesOrDictionaries()
		{
			var source = new Document { Name = "Накладная", Lines = new List<Line> { new Line { Qty = 2 } }, Margins = new Dictionary<string, int>() };
			source.Kept.Add(new Line { Qty = 5 });

			var copy = (Document)ObjectCopier.Clone(source);
			copy.Lines[0].Qty = 3;

			Assert.Equal("Накладная", copy.Name);
			Assert.Equal(2, source.Lines[0].Qty);
			Assert.Equal(5, copy.Kept[0].Qty);
			Assert.NotSame(source.Kept[0], copy.Kept[0]);
			Assert.NotSame(source.Logic, copy.Logic);
			Assert.Null(copy.Margins);
		}

		[Fact]
		public void ListsAndValuesAreWrittenAsElementsUnderTheirParent()
		{
			var doc = new XmlDocument();
			XmlNode root = doc.AppendChild(doc.CreateElement("XML"));

			ObjectXmlSerializer.ToXml(root, new long[] { 5, 7 }, "ID_GOODS", true);
			ObjectXmlSerializer.ToXml(root, true, "UNDIVIDED", true);

			Assert.Equal("<XML><ID_GOODS>5</ID_GOODS><ID_GOODS>7</ID_GOODS><UNDIVIDED>1</UNDIVIDED></XML>", doc.InnerXml);
			Assert.Equal("<XML><ID>12</ID></XML>", ObjectXmlSerializer.ToXml(12L, "ID").InnerXml);
		}
	}
}
