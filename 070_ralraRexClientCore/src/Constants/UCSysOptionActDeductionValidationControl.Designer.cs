using System;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionActDeductionValidationControl : DevExpress.XtraEditors.XtraUserControl, ralraRex.BusinessObjects.ISysOptionEditor
    {
        public UCSysOptionActDeductionValidationControl()
        {
            InitializeComponent();
        }

        public UserControl Control
        {
            get
            {
                return this;
            }
        }

        public Exception ValidateValues()
        {
            return null;
        }

        public void Control2Object(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            item.VALUE = ControlToObject();
        }

        public void Object2Control(ralraRex.BusinessObjects.SYS_OPTION item)
        {
            ObjectToControl(item.VALUE);
        }

        private string ControlToObject()
        {
            var obj = ((BindingList<ActDeductionValidationSettings>)bindingSourceActDeductionValidationSettings.DataSource).FirstOrDefault() ?? ActDeductionValidationSettings.FromXml(null);

            var ns = new XmlSerializerNamespaces();
            ns.Add(XmlQualifiedName.Empty.Name, XmlQualifiedName.Empty.Namespace);
            var xmlSerializer = new XmlSerializer(obj.GetType());
            var xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.Indent = false;
            xmlWriterSettings.OmitXmlDeclaration = true;
            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, xmlWriterSettings))
                {
                    xmlSerializer.Serialize(xmlWriter, obj, ns);
                    return stringWriter.ToString();
                }
            }
        }

        private void ObjectToControl(string xml)
        {
            var obj = ActDeductionValidationSettings.FromXml(xml);
            this.bindingSourceActDeductionValidationSettings.DataSource = new BindingList<ActDeductionValidationSettings> { obj };
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
