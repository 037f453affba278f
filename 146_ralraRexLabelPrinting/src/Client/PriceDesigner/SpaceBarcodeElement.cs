/*
 * Adds barcode settings, a type and a view, to a space element shown under the Штрих-код category.
 * Setting View raises ViewChanged with the control given to the constructor as sender. Setting
 * Type raises nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ralraRex.MetaData.Client;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    public class SpaceBarcodeElement : SpaceElement
    {
        public delegate void ViewChangedHandler(Object sender, BarcodeEventArgs fe);
        public event ViewChangedHandler ViewChanged;
        private Control ctrl;

        private BarcodeTypeEnum barcodetype = BarcodeTypeEnum.Internal;
        /// <summary>
        /// PDXmlUpdateChecker.Update writes the member names, not the descriptions, into template
        /// files, so renaming a member changes the values stored in those files.
        /// </summary>
        public enum BarcodeTypeEnum
        {
            [Description("Внешний")]
            External,
            [Description("Внутренний")]
            Internal,
            [Description("Не печатать")]
            NoPrint
        };

        public SpaceBarcodeElement(Control ctrl) : base()
        {
            this.ctrl = ctrl;
        }

        /// <summary>
        /// Stays at its default value, Img, until View is set.
        /// </summary>
        private BarcodeViewEnum barcodeview;

        public enum BarcodeViewEnum
        {
            [Description("Изображение")]
            Img,
            [Description("Число")]
            Num
        };

        [Category("Штрих-код"),
            TypeConverter(typeof(EnumTypeConverter)),
            DisplayName("Представление")]
        public BarcodeViewEnum View
        {
            get { return barcodeview; }
            set
            {
                this.barcodeview = value;
                BarcodeEventArgs fa = new BarcodeEventArgs(this.barcodeview);
                // The event fires on every assignment, even when the value does not change.
                if (ViewChanged != null) ViewChanged(this.ctrl, fa);
            }
        }

        [Category("Штрих-код"),
            TypeConverter(typeof(EnumTypeConverter)),
            DisplayName("Тип")]
        public BarcodeTypeEnum Type
        {
            get { return barcodetype; }
            set
            {
                this.barcodetype = value;
            }
        }
    }

    public class BarcodeEventArgs : EventArgs
    {

        public BarcodeEventArgs(SpaceBarcodeElement.BarcodeViewEnum view)
        {

            View = view;

        }

        public SpaceBarcodeElement.BarcodeViewEnum View;

    }
}
