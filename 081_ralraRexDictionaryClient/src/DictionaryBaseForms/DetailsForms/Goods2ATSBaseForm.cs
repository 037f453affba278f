/*
 * Edits ATS_CLASSIFIER_2_GOODS links through ATS_CLASSIFIER_2_GOODS_BL on the shared goods-detail
 * form; its InitializeComponent only sets font-based scaling and the caption.
 */
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods2ATS;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Классификатор АТХ номенклатуры
    /// </summary>
    public class Goods2ATSBaseForm :
                                           GoodsDetailBaseForm<ATS_CLASSIFIER_2_GOODS, ATS_CLASSIFIER_2_GOODS_BL, EditAction>
    {
        public Goods2ATSBaseForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Классификатор АТХ номенклатуры";
        }
    }
}
