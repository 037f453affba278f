/*
 * A Windows Forms dialog built on the generic dictionary base form; it sets its title and
 * component container, and offers two helpers that ask data-access objects for a mnemocode and a
 * new code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.DictionaryBaseForms.MasterForms
{
	/// <summary>
	/// Форма создания и редактирования записи справочника "Номенклатура"
	/// </summary>
    public class GoodsBaseForm : DictionaryBaseForm<GOODS, GOODS_BL, EditAction, GOODS, GOODS_BL >
	{

		public GoodsBaseForm()
		{
			InitializeComponent();
        }


        /// <summary>
        /// Derived forms can override this to change the lookup; here it always requests the
        /// mnemocode stored under "GOODS".
        /// </summary>
        protected virtual string GetNewMnemocode()
        {            
            MNEMOCODE_DALC _mnemocodeDALC = new MNEMOCODE_DALC();
            return _mnemocodeDALC.GetMnemocode("GOODS");
        }

        /// <summary>
        /// Name and length pass straight to the data-access call, with a new accessor built for
        /// each request.
        /// </summary>
        public String GetNewCode(String mnemocodeName, Int32 mnemocodeLen)
        {
            CODE_DALC _codeDALC = new CODE_DALC();
            return _codeDALC.GetNewCode(mnemocodeName, mnemocodeLen);
        }

		/// <summary>
		/// Освобождение всех используемых ресурсов.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			// The container is released only on explicit disposal, and only if it was created.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "Номенклатура";
		}
		private System.ComponentModel.IContainer components;
	}
}
