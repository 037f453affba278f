/*
 * Declares an edit form derived from GoodsReferenceBaseForm that adds no controls or behaviour of
 * its own: InitializeComponent only creates the component container, sets font-based scaling and
 * sets the window title, and Dispose releases that container before handing disposal to the base
 * form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Common.Enumeration;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.Client.DictionaryBaseForms.DetailsForms;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    public class GoodsReferenceImageDict: GoodsReferenceBaseForm
    {
        /// <summary>
        /// Требуемая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public GoodsReferenceImageDict()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, not during a finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "GoodsReferenceImageDict";
        }

        #endregion
    }
}
