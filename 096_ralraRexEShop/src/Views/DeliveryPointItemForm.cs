/*
 * Edits one delivery point through an injected IDeliveryPointDataManager. Init loads a
 * DeliveryPointProjection by id and copies it into the region and contractor lookups, the
 * WorkingWeek schedule and two check boxes. Save copies the controls back, validates, and hands
 * the object to the data manager. After a successful Save button press the form is re-initialised
 * from the saved object.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Views
{
    public partial class DeliveryPointItemForm : BaseForm
    {
        private readonly IDeliveryPointDataManager _dataManager;
        /// <summary>
        /// Starts as a new empty projection, so Control2Object and Save have an object to fill even
        /// when Init was never called.
        /// </summary>
        DeliveryPointProjection _editObject = new DeliveryPointProjection();
        
        public DeliveryPointItemForm(IDeliveryPointDataManager dataManager)
        {
            InitializeComponent();
            DisableNextPrevButtons();
            _dataManager = dataManager;
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        public void Init(Guid idRow)
        {
            var editObject = _dataManager.Load(idRow);
            Init(editObject);
        }

        /// <summary>
        /// Инициализация формы
        /// </summary>
        private void Init(DeliveryPointProjection editObject)
        {
            _editObject = editObject;
            Object2Control();
            Text = String.Format("Редактирование региона: {0}", _editObject.NAME);
        }


        /// <summary>
        /// Перенос данных из объекта на форму
        /// </summary>
        private void Object2Control()
        {
            ucRegion.Guid = _editObject.ID_ESHOP_REGIONS_GLOBAL;
            ucContractor.Guid = _editObject.ID_CONTRACTOR_GLOBAL;

            // label4 displays the contractor's Guid as text beside the check boxes.
            label4.Text = _editObject.ID_CONTRACTOR_GLOBAL.ToString();
            workingWeek.Init(_editObject.SCHEDULE);
            cbActive.Checked = _editObject.IS_ACTIVE;
            cbVisibilityOnSite.Checked = _editObject.VISIBILITY_ON_SITE;
        }

        /// <summary>
        /// Перенос данных из формы в объект
        /// </summary>
        private void Control2Object()
        {
            _editObject.ID_ESHOP_REGIONS_GLOBAL = ucRegion.Guid;
            _editObject.ID_CONTRACTOR_GLOBAL = ucContractor.Guid;
            _editObject.SCHEDULE = workingWeek.Value();
            _editObject.IS_ACTIVE = this.cbActive.Checked;
            _editObject.VISIBILITY_ON_SITE = this.cbVisibilityOnSite.Checked;
        }

        /// <summary>
        /// Валидации объекта перед сохранением
        /// </summary>
        /// <returns><value>true</value>, если объект валиден(корректно заполнен).</returns>
        private bool ValidateItem()
        {
            // Checks stop at the first failure in this order: region, contractor, schedule; with
            // neither region nor contractor chosen, only the region message appears.
            if (_editObject.ID_ESHOP_REGIONS_GLOBAL == Guid.Empty)
            {
                MessageBoxEx.Show("Не выбран регион пункта выдачи");
                return false;
            }
            if (_editObject.ID_CONTRACTOR_GLOBAL == Guid.Empty)
            {
                MessageBoxEx.Show("Не выбран пункт выдачи");
                return false;
            }
            if (_editObject.SCHEDULE == null) 
            {
                MessageBoxEx.Show("Некорректно заполнен режим работы");
                return false;
            }
            return true;
        }

        protected override bool Save()
        {
            // Controls must be copied into _editObject before validation, because ValidateItem
            // reads the object, not the controls.
            Control2Object();
            
            // Проверка объекта перед сохранением
            if (!ValidateItem())
            {
                return false;
            }

            _dataManager.Save(_editObject);
            return true;
        }

        protected override void bSave_Click(object sender, EventArgs e)
        {
            if (!Save())
            {
                return;
            }
            // Re-reads the saved object into the controls and title; a failed validation returns
            // earlier and leaves the user's input untouched.
            Init(_editObject);
        }

        private void DeliveryPointItemForm_Paint(object sender, PaintEventArgs e)
        {
            // Draws a separator at y=98 split around label3, which spans x 335 to 417 from its
            // location and width 82, so the left segment ends at 333 and the right one runs from
            // 416 to 735.
            e.Graphics.DrawLine(System.Drawing.Pens.Black, 15, 98, 333, 98);
            e.Graphics.DrawLine(System.Drawing.Pens.Black, 416, 98, 735, 98);
        }
    }
}
