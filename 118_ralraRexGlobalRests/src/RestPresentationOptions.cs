using System;
using System.Drawing;

namespace ralraRex.GlobalRests
{
    /// <summary>
    /// Настройки отображения остатков: по партиям или по товарам, подсветка важных товаров и товаров
    /// с истекающим сроком годности, вид штрихкода. Значения по умолчанию те же, что берёт
    /// RestsFilter для ключей, которых нет в файле настроек; шрифты задаёт владелец.
    /// </summary>
    public class RestPresentationOptions
    {
        public bool ByLot = true;
        public int DaysOnEdgeBeforeTrash = 30;
        public bool HighlightGoodsOnTheEdge = false;
        public bool HighlightImportant = false;
        public Font ImportantFont;
        public Color ImportantForeColor = Color.Red;
        public Color ImportantBackColor = Color.White;
        public Font OnEdgeFont;
        public Color OnEdgeForeColor = Color.BlueViolet;
        public Color OnEdgeBackColor = Color.White;
        public bool UseInternalBarcode = true;
        public bool ImportantHasPriority = true;
    }
}
