/*
 * Edits the list of trade-name ids in a TradeNameParam through a multi-select picker bound to the
 * TRADE_NAME mnemocode. Object2Control copies ids from each matching param into the picker, and
 * Control2Object writes the picked items back as ids plus id-to-text descriptions. Both methods
 * ignore params of other types. ClearData leaves the picker unchanged, so it keeps whatever it
 * last showed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Client;

namespace ralraRex.Request.Calculation.Client.Controls
{
    public class TradeNameCategoryControl : UserControl, IRequestParamMethods
    {
        private IContainer components;
        private UCPluginMultiSelect mpsTradeName;

        public TradeNameCategoryControl()
        {
            InitializeComponent();
        }

        #region IRequestParamMethods Members

        public void Object2Control(params IRequestParam[] param)
        {
            foreach(IRequestParam prm in param)
            {
                if (prm is TradeNameParam)
                {
                    // The picker's plugin is created only on the first load, from the mnemocode
                    // set in InitializeComponent, and later loads reuse it.
                    if (mpsTradeName.PluginContol == null)
                        mpsTradeName.SetPluginControl(mpsTradeName.Mnemocode);
                    // Clearing first makes each load replace the selection, so with several
                    // TradeNameParam arguments the last one wins.
                    mpsTradeName.Items.Clear();
                    foreach(long id in ((TradeNameParam)prm).TradeName)
                        mpsTradeName.AddItem(id);

                }
            }
        }

        public void Control2Object(params IRequestParam[] param)
        {
            foreach (IRequestParam prm in param)
                if (prm is TradeNameParam)
                {
                    ((TradeNameParam)prm).TradeName.Clear();
                    ((TradeNameParam)prm).TradeNameDesc.Clear();
                    foreach (DataRowItem item in mpsTradeName.Items)
                    {
                        ((TradeNameParam)prm).TradeName.Add(item.Id);
                        // TradeName can receive the same id twice, but TradeNameDesc keeps only
                        // the first text for it, since adding an existing key to it would throw.
                        if(!((TradeNameParam)prm).TradeNameDesc.ContainsKey(item.Id))
                            ((TradeNameParam)prm).TradeNameDesc.Add(item.Id, item.Text);
                    }
                }
        }

        public void ClearData()
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public Type[] SupportsParams
        {
            get { return new Type[]{typeof(TradeNameParam)}; }
        }

        public string Category
        {
            get { return "Торговые марки"; }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mpsTradeName = new UCPluginMultiSelect();
            this.SuspendLayout();
            // 
            // mpsTradeName
            // 
            this.mpsTradeName.AllowSaveState = false;
            this.mpsTradeName.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.mpsTradeName.Caption = "Торговые марки";
            this.mpsTradeName.Location = new Point(9, 8);
            this.mpsTradeName.Mnemocode = "TRADE_NAME";
            this.mpsTradeName.Name = "mpsTradeName";
            this.mpsTradeName.Size = new Size(250, 115);
            this.mpsTradeName.TabIndex = 4;
            // 
            // TradeNameCategoryControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mpsTradeName);
            this.Name = "TradeNameCategoryControl";
            this.Size = new Size(269, 130);
            this.ResumeLayout(false);
        }
    }
}
