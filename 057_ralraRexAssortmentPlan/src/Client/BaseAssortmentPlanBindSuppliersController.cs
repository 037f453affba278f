/*
 * Client-side controller that loads, saves and binds suppliers for an assortment plan by handing
 * each call to one business-layer object created in the constructor. Load asks that object for the
 * binding data, and Save and BindLastSuppliers either call it directly or, when ShowSaveProgress
 * is true, run the same call inside a modal ProgressDialog. Each read of EditForm returns a new
 * BasePlanBindSuppliersForm, and page navigation and locking are turned off.
 */
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.AssortmentPlan.Server;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;

namespace ralraRex.AssortmentPlan.Client
{
    /// <summary>
    /// модуль Привязка ассортиментного плана поставщиками
    /// </summary>
    public class BaseAssortmentPlanBindSuppliersController : BaseObjectController
    {
        /// <summary>
        /// One business-layer instance is shared by Load, Save and BindLastSuppliers for as long as
        /// the controller lives.
        /// </summary>
        private BaseAssortmentPlanBindSuppliers_BL bl;
        /// <summary>
        /// Создает объект контроллера
        /// </summary>
        /// <param name="gridController"></param>
        public BaseAssortmentPlanBindSuppliersController(MetaData.Core.IGridController gridController)
            : base(gridController)
        {
            // With the progress dialog off by default, calls run straight away on the caller's
            // thread unless the caller sets ShowSaveProgress to true.
            ShowSaveProgress = false;
            bl = new BaseAssortmentPlanBindSuppliers_BL();
        }

        /// <summary>
        /// Возвращает признак - может ли пользователь модифицировать объект
        /// </summary>
        /// <param name="editObject">редактируемый объект</param>
        /// <returns>признак</returns>
        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        /// <summary>
        /// Загружает элемент
        /// </summary>
        /// <param name="dataRowItem">элемент грида</param>
        /// <param name="editMode">режим редактирования</param>
        /// <returns>объект</returns>
        public override IBusinessObject Load(DataRowItem dataRowItem, MetaData.Core.EEditMode editMode)
        {
            // The grid row and edit mode are not used, so every load returns whatever the business
            // layer produces.
            return bl.Load();
        }

        public bool ShowSaveProgress
        {
            get; set;
        }

        /// <summary>
        /// Сохраняет объект
        /// </summary>
        /// <param name="item">объект</param>
        public override void Save(IBusinessObject item)
        {
            if (ShowSaveProgress == false)
            {
                // The cast throws InvalidCastException if the grid passes any other
                // IBusinessObject type.
                bl.Save((BaseAssortmentPlanBindSuppliers)item);
            }
            else
            {
                using (ProgressDialog dlg = new ProgressDialog())
                {
                    dlg.Init("Выполняется сохранение. Пожалуйста, подождите...", false);
                    // The save is attached as the dialog's DoWork handler before ShowDialog is
                    // called.
                    dlg.DoWork += (_, __) => bl.Save((BaseAssortmentPlanBindSuppliers)item);
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Окно редактирования
        /// </summary>
        public override BaseForm EditForm
        {
            get
            {
                // A new form is built on every access, so callers should read this property once
                // per edit.
                return new BasePlanBindSuppliersForm();
            }
        }

        /// <summary>
        /// Признак - можно ли переключаться по страницам в этом окне
        /// </summary>
        public override bool CanNavigate
        {
            get { return false; }
        }

        /// <summary>
        /// Lockable
        /// </summary>
        public override bool Lockable
        {
            get { return false; }
        }

        /// <summary>
        /// Код ресурса
        /// </summary>
        public override string LockResourceCode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The list goes to the business layer as given, with the same ShowSaveProgress choice as
        /// Save.
        /// </summary>
        public void BindLastSuppliers(List<BASE_ASSORTMENT_PLAN> list)
        {
            if (ShowSaveProgress == false)
            {
                bl.BindLastSuppliers(list);
            }
            else
            {
                using (ProgressDialog dlg = new ProgressDialog())
                {
                    dlg.Init("Выполняется подбор поставщиков. Пожалуйста, подождите...", false);
                    dlg.DoWork += (_, __) => bl.BindLastSuppliers(list);
                    dlg.ShowDialog();
                }
            }

        }
    }
}
