/*
 * Checks that the label template designer and the printing side agree on template XML. A template
 * opened in the designer and taken back through GetXml must parse through
 * XmlFormatDrawer.GetTemplate with the same entity fields. Starting a new template must drop the
 * table attribute of a template opened earlier.
 */
using System.Linq;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.LabelPrinting.Client.Drawers;
using ralraRex.LabelPrinting.Client.PriceDesigner;
using Xunit;

namespace ralraRex.LabelPrinting.Tests
{
	public class PriceDesignerTests
	{
		[Fact]
		public void DesignedTemplateIsTheOnePrintingReads()
		{
			const string xml =
				"<Template><SHOW_BORDER>0</SHOW_BORDER><TemplateEntities>" +
				"<TemplateEntity><FontName>Arial</FontName><FontSize>12</FontSize><FontStyle>Bold</FontStyle><Format>{0}</Format>" +
				"<X>10</X><Y>20</Y><Width>80</Width><Height>30</Height><StringAlignment>Center</StringAlignment>" +
				"<Properties><string>GOODS_NAME</string></Properties></TemplateEntity>" +
				"</TemplateEntities></Template>";
			using (var designer = new TemplateDesignerControl())
			{
				// Both tests call Init with the printed item type before opening any XML.
				designer.Init(typeof(LABEL_PRINT_ITEM));
				designer.OpenXml(xml);

				Template template = XmlFormatDrawer.GetTemplate(designer.GetXml());

				TemplateEntity entity = template.TemplateEntities.Single();
				Assert.Equal(new[] { "GOODS_NAME" }, entity.Properties);
				Assert.Equal("{0}", entity.Format);
				Assert.Equal(System.Drawing.StringAlignment.Center, entity.StringAlignment);
				Assert.Equal(System.Drawing.FontStyle.Bold, entity.FontStyle);
				// SHOW_BORDER 0 in the opened XML reads back as BORDER_SHOW false.
				Assert.False(template.BORDER_SHOW);
			}
		}

		[Fact]
		public void NewTemplateAfterATableIsNoTable()
		{
			using (var designer = new TemplateDesignerControl())
			{
				designer.Init(typeof(LABEL_PRINT_ITEM));
				designer.OpenXml("<Template stel=\"1\"><TemplateEntities /></Template>");
				// New must replace the whole opened template, so the stel attribute of the earlier
				// root must not reach GetXml.
				designer.New();
				Assert.DoesNotContain("stel", designer.GetXml());
			}
		}
	}
}
