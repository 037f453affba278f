/*
 * A settings grid for SysOptionCheckInvoiceTotalAmount that stores the settings object as XML
 * text. It overrides FromValue and ToValue of the base grid with XmlSerializer round trips.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Контроль суммы накладной: включён, допустимое расхождение, действие и типы складов.
    /// </summary>
    public class UCSysOptionCheckInvoiceTotalAmount : UCSysOptionSettingsGrid
    {
        /// <summary>
        /// Building an XmlSerializer is expensive, so one instance per type is created once and
        /// shared by all controls.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(SysOptionCheckInvoiceTotalAmount));

        public UCSysOptionCheckInvoiceTotalAmount()
        {
            Name = "UCSysOptionCheckInvoiceTotalAmount";
        }

        protected override Type SettingsType { get { return typeof(SysOptionCheckInvoiceTotalAmount); } }

        protected override object FromValue(string value)
        {
            // An empty or malformed string makes Deserialize throw, and the exception reaches the
            // caller.
            using (var reader = new StringReader(value))
                return serializer.Deserialize(reader);
        }

        protected override string ToValue(object settings)
        {
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, settings);
                // The StringWriter yields the full XML document text that FromValue later reads
                // back.
                return writer.ToString();
            }
        }
    }
}
