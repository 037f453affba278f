using System;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Выделение ячеек цветом, которое можно выключить; хранится в константе как XML.
    /// </summary>
    [Serializable]
    public class CellStyleSettings
    {
        [XmlProperty("ENABLED")]
        public bool Enabled { get; set; }

        /// <summary>Цвет (ARGB); 0 - цвет не задан.</summary>
        [XmlProperty("COLOR")]
        public int Color { get; set; }

        /// <summary>Цвет выделения; Color.Empty - выделять нечем (выключено или цвет не задан).</summary>
        public System.Drawing.Color GetColor()
        {
            return Enabled && Color != 0 ? System.Drawing.Color.FromArgb(Color) : System.Drawing.Color.Empty;
        }
    }
}
