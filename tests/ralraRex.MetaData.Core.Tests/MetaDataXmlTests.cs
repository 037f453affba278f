using System.Xml;
using ralraRex.MetaData.Core.Enums;
using Xunit;

namespace ralraRex.MetaData.Core.Tests
{
    public class MetaDataXmlTests
    {
        [Fact]
        public void UserInterfaceKeepsItsMenuThroughXml()
        {
            var ui = new MetaUserInterface { Id = "ui-1", Name = "Аптека", Mnemocode = "DRUGSTORE" };
            var module = new MetaActionAppMenu { Text = "Настройки", PluginCode = "SETTINGS", Visible = false };
            module.NetType.AssemblyName = "ralraRex.ClientCore";
            module.NetType.TypeName = "ralraRex.Client.Core.SettingsModule";
            ui.MenuItems.Add(new MetaAction { Text = "Товары", PluginCode = "GOODS" });
            ui.MenuItems.Add(module);
            ui.ToolBarButtons.Add(new MetaActionAppButton { ButtonCode = "refresh", FormKind = EFormKind.Find });

            var doc = new XmlDocument();
            XmlNode node = doc.AddNode("XML");
            ui.Serialize(node);
            var read = new MetaUserInterface();
            read.Deserialize(doc.SelectSingleNode("XML"));

            Assert.Equal(EMetaType.UI, read.Type);
            Assert.Equal("DRUGSTORE", read.Mnemocode);
            Assert.Equal(2, read.MenuItems.Count);
            Assert.True(read.MenuItems[0].Visible);
            var readModule = Assert.IsType<MetaActionAppMenu>(read.MenuItems[1]);
            Assert.False(readModule.Visible);
            Assert.Equal("ralraRex.Client.Core.SettingsModule", readModule.NetType.TypeName);
            Assert.Equal(EFormKind.Find, read.ToolBarButtons[0].FormKind);
        }
    }
}
