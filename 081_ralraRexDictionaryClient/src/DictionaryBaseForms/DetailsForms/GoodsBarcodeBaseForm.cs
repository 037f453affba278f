/*
 * Concrete goods-detail edit form for BAR_CODE records saved through BAR_CODE_BL and opened
 * through EditAction. It adds only its caption; the goods picker and master link come from
 * GoodsDetailBaseForm.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Barcode;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms
{
    /// <summary>
    /// Штрих код номенклатуры
    /// </summary>
    public class GoodsBarcodeBaseForm : 
                                           GoodsDetailBaseForm<BAR_CODE, BAR_CODE_BL, EditAction>
    {
        /// <summary>
        /// Base constructors run first, so the caption set here replaces the base form captions.
        /// </summary>
        public GoodsBarcodeBaseForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        System.ComponentModel.IContainer components;


        /// <summary>
        /// Disposes this class's own container, then lets the base classes dispose theirs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Штрих код номенклатуры";
        }

        #endregion
    }
}
