/*
 * Edits the day count of an UnmarketableParam through one numeric box. Object2Control loads
 * DaysUnmarketable into the box from each matching param, and Control2Object writes the box value
 * back. ClearData restores 90, the same starting value InitializeComponent sets. Params of other
 * types are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Request.Calculation.Client.Controls
{
    public class UnmarketableControl : UserControl, IRequestParamMethods
    {
        private IContainer components;
        private Label label1;
        private ralraRexNumericBox nbQtyDays;

        public UnmarketableControl()
        {
            InitializeComponent();
        }

        #region IRequestParamMethods Members

        public void Object2Control(params IRequestParam[] param)
        {
            foreach (IRequestParam prm in param)
            {
                if(prm is UnmarketableParam)
                {
                    // With several UnmarketableParam arguments, the last one loaded decides the
                    // shown value.
                    nbQtyDays.Value = ((UnmarketableParam)prm).DaysUnmarketable;
                }
            }
        }

        public void Control2Object(params IRequestParam[] param)
        {
            foreach (IRequestParam prm in param)
            {
                // The cast to int drops any fractional part of the decimal, so 90.7 would become
                // 90.
                if (prm is UnmarketableParam)
                {
                    ((UnmarketableParam)prm).DaysUnmarketable = (int)nbQtyDays.Value;
                }
            }
        }

        public void ClearData()
        {
            // This 90 matches the designer default, so a cleared control shows the same value as a
            // newly created one.
            nbQtyDays.Value = 90;
        }

        public Control Control
        {
            get { return this; }
        }

        public Type[] SupportsParams
        {
            get { return new Type[] { typeof(UnmarketableParam) }; }
        }

        public string Category
        {
            get { return "Неликвидные товары"; }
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
            this.label1 = new Label();
            this.nbQtyDays = new ralraRexNumericBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(17, 19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(117, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Дней неликвидности:";
            // 
            // nbQtyDays
            // 
            this.nbQtyDays.DecimalPlaces = 0;
            this.nbQtyDays.DecimalSeparator = '.';
            this.nbQtyDays.Location = new Point(150, 16);
            this.nbQtyDays.MaxLength = 2;
            this.nbQtyDays.Name = "nbQtyDays";
            this.nbQtyDays.Positive = true;
            this.nbQtyDays.Size = new Size(39, 20);
            this.nbQtyDays.TabIndex = 25;
            this.nbQtyDays.Text = "90";
            this.nbQtyDays.TextAlign = HorizontalAlignment.Right;
            this.nbQtyDays.ThousandSeparator = ' ';
            this.nbQtyDays.TypingMode = default(TypingMode);
            this.nbQtyDays.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // UnmarketableControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.nbQtyDays);
            this.Controls.Add(this.label1);
            this.Name = "UnmarketableControl";
            this.Size = new Size(324, 55);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
