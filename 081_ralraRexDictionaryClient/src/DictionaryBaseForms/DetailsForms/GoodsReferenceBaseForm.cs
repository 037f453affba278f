/*
 * Edits GOODS_INFORMATION records through GOODS_INFORMATION_BL and this folder's EditAction on the
 * shared goods-detail form; the constructor only sets the caption.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.GoodsReference;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Справочная информация номенклатуры
    /// </summary>
    public class GoodsReferenceBaseForm :
                                           GoodsDetailBaseForm<GOODS_INFORMATION, GOODS_INFORMATION_BL, EditAction>
    {
        public GoodsReferenceBaseForm()
        {
            this.Text = "Справочная информация номенклатуры";
        }
    }
}
