/*
 * Base editor for settings whose value is a serialized object. Object2Control turns VALUE into an
 * object of SettingsType and hands it to a PropertyGrid, the user edits that object's properties
 * in place, and Control2Object serializes the grid's object back into VALUE. Subclasses supply
 * SettingsType and may replace FromValue and ToValue for a custom format, where the text that
 * ToValue writes is what FromValue later reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Редактор настройки, значение которой - объект параметров, сохраняемый в XML
    /// (ObjectXmlSerializer). Параметры правятся в таблице свойств.
    /// </summary>
    public abstract class UCSysOptionSettingsGrid : UserControl, ISysOptionEditor
    {
        private PropertyGrid grid;

        protected UCSysOptionSettingsGrid()
        {
            grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false, Name = "grid" };
            Controls.Add(grid);
            Size = new Size(420, 260);
        }

        /// <summary>Тип объекта параметров.</summary>
        protected abstract Type SettingsType { get; }

        /// <summary>Объект параметров, показанный в редакторе.</summary>
        public object Settings { get { return grid.SelectedObject; } }

        public UserControl Control { get { return this; } }

        public Exception ValidateValues()
        {
            // Always returns null, so saving never stops here.
            return null;
        }

        public void Object2Control(SYS_OPTION item)
        {
            object settings = null;
            // Пустое или повреждённое значение даёт параметры по умолчанию.
            try
            {
                if (!string.IsNullOrEmpty(item.VALUE))
                    settings = FromValue(item.VALUE);
            }
            catch
            {
            }
            // Passing nonPublic as true lets a settings type that has only a non-public
            // parameterless constructor still provide defaults.
            grid.SelectedObject = settings ?? Activator.CreateInstance(SettingsType, true);
        }

        public void Control2Object(SYS_OPTION item)
        {
            item.VALUE = ToValue(grid.SelectedObject);
        }

        protected virtual object FromValue(string value)
        {
            var doc = new XmlDocument();
            doc.LoadXml(value);
            // The whole document, root element included, is read as one object of SettingsType.
            return ObjectXmlSerializer.FromXml(doc, SettingsType);
        }

        protected virtual string ToValue(object settings)
        {
            // The InnerXml of the returned node is what gets stored, and it is the text that
            // FromValue later loads.
            return ObjectXmlSerializer.ToXml(settings).InnerXml;
        }
    }
}
