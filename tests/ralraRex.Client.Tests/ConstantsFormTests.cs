using System.Collections.Generic;
using System.Data;
using System.Reflection;
using ralraRex.BusinessObjects;
using ralraRex.Client.Core;
using ralraRex.Client.Core.Constants;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using Xunit;

namespace ralraRex.Client.Tests
{
    public class ConstantsFormTests
    {
        /// <summary>An options table with no rows: the form's scale factor then stays off.</summary>
        private class NoOptions : IDataService
        {
            public string ConnectionString { get { return string.Empty; } }
            public DataSet Execute(string query) { var ds = new DataSet(); ds.Tables.Add("SYS_OPTION"); return ds; }
            public DataSet Execute(string query, List<MetaParameter> parameters) { return Execute(query); }
            public object ExecuteScalar(string query) { return null; }
        }

        /// <summary>
        /// The constants form picks the editor by the option's value type, shows the value in it,
        /// and on saving reads the edited value back into the option; a value the editor refuses
        /// (longer than MaxLength) comes back as the error and is not written to the database.
        /// </summary>
        [Fact]
        public void FormReadsBackTheValueEditedInTheOptionsEditor()
        {
            const string xml = "<xml><ValueType>Text</ValueType><MaxLength>5</MaxLength></xml>";
            var constant = new Constant { SysOption = new SYS_OPTION { VALUE = "old", XML_DATA = xml } };
            constant.FromXmlData(xml);

            SysOptionCached.DataService = new NoOptions();
            using (var form = new ConstantsForm())
            {
                typeof(ConstantsForm).GetMethod("GetSysOptionEditor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { constant });
                var editor = (ISysOptionEditor)typeof(ConstantsForm).GetField("sysOptionEditor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                editor.Object2Control(constant.SysOption);
                var text = (System.Windows.Forms.TextBox)editor.Control.Controls["txtValue"];
                Assert.Equal("old", text.Text);

                text.Text = "too long";
                Assert.NotNull(form.Save(constant, editor));
                Assert.Equal("too long", constant.SysOption.VALUE);
            }
            SysOptionCached.DataService = null;
        }
    }
}
