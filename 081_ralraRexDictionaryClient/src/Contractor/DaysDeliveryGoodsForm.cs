/*
 * An edit form built on BaseForm. Its designer part adds one checked list box above the inherited
 * bottom panel and repositions the inherited OK, Cancel, Save, Prev and Next buttons. DocumentType
 * returns a fixed caption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.Contractor
{
    public partial class DaysDeliveryGoodsForm : BaseForm, IBaseFormMethods
    {
        private enum Experience { One = 1, Two = 2, Three = 3 }

        public DaysDeliveryGoodsForm()
        {
            // InitializeComponent must run first, because it creates checkedListBox1 and lays out
            // the inherited buttons.
            this.InitializeComponent();
            Enum.GetValues(typeof(Experience));
        }

        public void Control2Object(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string DocumentType
        {
            get
            {
                return "Дни доставки товара";
            }
        }

        public void Object2Control(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetControlsState(bool canModify)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ValidateObject(ralraRex.CommonEx.Base.ObjectController.IBusinessObject editObject)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
