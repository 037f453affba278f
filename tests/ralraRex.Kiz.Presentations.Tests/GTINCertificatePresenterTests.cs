using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Kiz.Presentations.CertificatePresentation;
using Xunit;

namespace ralraRex.Kiz.Presentations.Tests
{
    public class GTINCertificatePresenterTests
    {
        /// <summary>
        /// The menu item "Сертификаты GTIN": the dialog shows the eF settings of the program's own
        /// config (the application domain's, here the test assembly's), and OK saves the host the
        /// user changed there. The file is put back afterwards.
        /// </summary>
        [Fact]
        public void DialogShowsTheProgramsConfigAndOkSavesAChangedEfHost()
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            byte[] original = File.ReadAllBytes(file);
            try
            {
                var document = new XmlDocument();
                document.Load(file);
                XmlElement settings = document.CreateElement("appSettings");
                settings.InnerXml = "<add key=\"GTINEfHost\" value=\"https://localhost:8089\" />"
                    + "<add key=\"GTINEfPort\" value=\"8090\" /><add key=\"GTINEfUse\" value=\"True\" />";
                document.DocumentElement.PrependChild(settings);
                document.Save(file);

                string host = null;
                decimal port = 0;
                bool use = false;
                var timer = new Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Form form = Application.OpenForms.Cast<Form>().Last();
                    var textEfHost = (TextBox)form.Controls["textEfHost"];
                    var buttonOk = (Button)form.Controls["buttonOk"];
                    host = textEfHost.Text;
                    port = ((NumericUpDown)form.Controls["numericEfPort"]).Value;
                    use = ((CheckBox)form.Controls["checkEfUse"]).Checked;

                    // Typed by the user; the value reaches the settings as the field loses focus.
                    textEfHost.Focus();
                    textEfHost.Text = "https://kizapi.local:8090";
                    buttonOk.Focus();
                    buttonOk.PerformClick();
                    // Without a signing certificate the test signing after the save fails and is
                    // only traced, so the dialog stays open.
                    if (form.Visible)
                        ((Button)form.Controls["buttonCancel"]).PerformClick();
                };
                timer.Start();

                new GTINCertificatePluginAction().Execute();

                Assert.Equal("https://localhost:8089", host);
                Assert.Equal(8090m, port);
                Assert.True(use);
                document.Load(file);
                Assert.Equal("https://kizapi.local:8090",
                    document.SelectSingleNode("//appSettings/add[@key='GTINEfHost']/@value").Value);
                Assert.Equal("8090", document.SelectSingleNode("//appSettings/add[@key='GTINEfPort']/@value").Value);
            }
            finally
            {
                File.WriteAllBytes(file, original);
            }
        }
    }
}
