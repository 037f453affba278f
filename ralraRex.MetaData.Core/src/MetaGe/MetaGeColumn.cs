/*
 * Describes one editor table column in metadata and turns that description into a WinForms grid
 * column. GetColumn asks the virtual CreateColumn for an empty column, then copies the binding
 * name, header, widths, visibility, read-only flag and format onto it. Subclasses can override
 * CreateColumn to supply another column kind and still reuse the rest of the setup. Serialize
 * writes the runtime type name under TYPE next to the settings, so a reader can choose the
 * subclass before it calls Deserialize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Описание колонки таблицы редактора: какое свойство строки она показывает и как.
    /// </summary>
    [Serializable]
    public class MetaGeColumn : ICloneable
    {
        /// <summary>
        /// Serves as the column Name, as the bound DataPropertyName, and as the header when no
        /// caption is set.
        /// </summary>
        private string propertyName;
        private string caption;
        /// <summary>
        /// Starting widths in pixels; GetColumn clamps both before they reach the grid.
        /// </summary>
        private int width = 100;
        private int minWidth = 5;
        private bool visible = true;
        private bool readOnly;
        private string format;

        [Category("Колонка"), Description("Свойство строки, которое показывает колонка")]
        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        [Category("Колонка"), Description("Заголовок колонки")]
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        [Category("Колонка"), Description("Ширина колонки в точках")]
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        [Category("Колонка"), Description("Наименьшая ширина колонки в точках")]
        public int MinWidth
        {
            get { return minWidth; }
            set { minWidth = value; }
        }

        [Category("Колонка")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        [Category("Колонка")]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        [Category("Колонка"), Description("Формат значения, например N2 или dd.MM.yyyy")]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// Колонка таблицы по этому описанию.
        /// </summary>
        public virtual DataGridViewColumn GetColumn()
        {
            // The subclass hook runs first, so every property set below applies to whatever column
            // kind it returns.
            DataGridViewColumn column = CreateColumn();
            column.Name = propertyName;
            column.DataPropertyName = propertyName;
            // An empty or null caption falls back to the property name; ToString uses the same
            // rule.
            column.HeaderText = string.IsNullOrEmpty(caption) ? propertyName : caption;
            // The grid rejects a minimum width below 2, so smaller values are raised to 2. The
            // width is then kept at or above that minimum: width 1 with minWidth 5 gives 5 and 5,
            // and width 100 with minWidth 0 gives 2 and 100.
            column.MinimumWidth = Math.Max(2, minWidth);
            column.Width = Math.Max(width, column.MinimumWidth);
            column.Visible = visible;
            column.ReadOnly = readOnly;
            // The format is set only when one is given, so otherwise the column keeps its default
            // cell style format.
            if (!string.IsNullOrEmpty(format))
                column.DefaultCellStyle.Format = format;
            return column;
        }

        protected virtual DataGridViewColumn CreateColumn()
        {
            return new DataGridViewTextBoxColumn();
        }

        public virtual void Serialize(XmlNode node)
        {
            // Stores the runtime class name, so a subclass is written under its own name and can
            // be re-created as the same class.
            Utils.AddNode(node, "TYPE", GetType().FullName);
            Utils.AddNode(node, "PropertyName", propertyName);
            Utils.AddNode(node, "Caption", caption);
            Utils.AddNode(node, "Width", width);
            Utils.AddNode(node, "MinWidth", minWidth);
            Utils.AddNode(node, "Visible", visible);
            Utils.AddNode(node, "ReadOnly", readOnly);
            Utils.AddNode(node, "Format", format);
        }

        public virtual void Deserialize(XmlNode node)
        {
            // TYPE is not read here, because the caller has already created an instance of the
            // stored class.
            propertyName = Utils.GetString(node, "PropertyName");
            caption = Utils.GetString(node, "Caption");
            width = Utils.GetInt(node, "Width");
            minWidth = Utils.GetInt(node, "MinWidth");
            // Passes true as the fallback, which matches the field's starting value.
            visible = Utils.GetBool(node, "Visible", true);
            readOnly = Utils.GetBool(node, "ReadOnly");
            format = Utils.GetString(node, "Format");
        }

        public object Clone()
        {
            // All fields are strings, ints or bools, so this shallow copy shares nothing that can
            // be changed.
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(caption) ? propertyName : caption;
        }
    }
}
