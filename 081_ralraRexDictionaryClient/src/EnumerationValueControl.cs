/*
 * Combo box limited to a drop-down list whose items are the values of one enumeration group, read
 * from ENUMERATION_VALUE_BL. The list is filled when the control is created, unless setting
 * EnumerationGroup already filled it. It is refilled on every group change. In design mode it
 * stays empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ralraRex.Controls.NewControls;
using ralraRex.BusinessObjects;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client
{
    public class EnumerationValueControl : ralraRexComboBoxEdit
    {
        private EEnumerationGroup _enumerationGroup = EEnumerationGroup.MedicineForm;
        private bool _listLoaded;
        
        public EnumerationValueControl()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public EnumerationValueControl(IContainer container)
            : base(container)
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Hiding the base property means any assignment made through this class, including the
        /// constructors, writes DropDownList to the base.
        /// </summary>
        private new ComboBoxStyle DropDownStyle
        {
            get { return ComboBoxStyle.DropDownList; }
            set { base.DropDownStyle = ComboBoxStyle.DropDownList; }
        }

        protected override void OnDropDownStyleChanged(EventArgs e)
        {
            if (this.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                this.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        /// <summary>
        /// Группа перечислений.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(EEnumerationGroup.MedicineForm)]
        public EEnumerationGroup EnumerationGroup
        {
            get { return _enumerationGroup; }
            set
            {
                _enumerationGroup = value;
                // Every assignment reloads the items, even when the group is unchanged.
                RefreshList();
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!_listLoaded)
            {
                RefreshList();
            }
        }

        private void RefreshList()
        {
            this.Items.Clear();
            // In design mode the items are cleared and _listLoaded stays false, so the later
            // OnCreateControl call also returns here.
            if (this.DesignMode)
            {
                return;
            }
            // Set before loading so that OnCreateControl does not load a second time after the
            // group setter has already filled the list.
            _listLoaded = true;
            ArrayList list = ENUMERATION_VALUE_BL.GetValues(this.EnumerationGroup); 
            foreach (object item in list)
            {
                this.Items.Add(item);
            }
        }
    }
}
