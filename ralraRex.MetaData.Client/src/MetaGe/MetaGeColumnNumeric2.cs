/*
 * Metadata column whose cells are DataGridViewNumericCell2 with a configurable number of decimal
 * places, stored in the column's XML through Serialize and Deserialize.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Числовая колонка с правилами ввода (DataGridViewNumericCell2): число знаков после запятой.
    /// </summary>
    [Serializable]
    public class MetaGeColumnNumeric2 : MetaGeColumn
    {
        /// <summary>
        /// Defaults to two decimal places until it is set or read from XML.
        /// </summary>
        private int decimalPlaces = 2;

        [Category("Колонка"), Description("Число знаков после запятой при вводе")]
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; }
        }

        protected override DataGridViewColumn CreateColumn()
        {
            DataGridViewNumericCell2 cell = new DataGridViewNumericCell2();
            // The template cell carries the setting, and the grid clones the template for each
            // row.
            cell.DecimalPlaces = decimalPlaces;
            DataGridViewColumn column = new DataGridViewColumn(cell);
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            return column;
        }

        public override void Serialize(XmlNode node)
        {
            base.Serialize(node);
            Utils.AddNode(node, "DecimalPlaces", decimalPlaces);
        }

        public override void Deserialize(XmlNode node)
        {
            base.Deserialize(node);
            // Read back with Utils.GetInt from the node that Serialize writes.
            decimalPlaces = Utils.GetInt(node, "DecimalPlaces");
        }
    }
}
