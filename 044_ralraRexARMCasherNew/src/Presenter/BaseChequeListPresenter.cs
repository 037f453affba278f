/*
 * Base for presenters that show a master list of cheques with a detail grid of the selected
 * cheque's items. Binding sources come from the view when it implements IMasterBindingSource or
 * IDetailBindingSource, and are created otherwise. Subclasses fill MasterList before ShowView and
 * may override the hot-key, selection and totals hooks.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasherNew.Presenter
{
    abstract class BaseChequeListPresenter<TView> : BasePresenter<TView, CHEQUE_BL> where TView : IChequeListView
    {
        protected CHEQUE_PAYMENT_BL PaymentModel { get; private set; }

        protected BindingSource MasterBs { get; set; }

        protected BindingSource DetailBs { get; set; }

        protected IList MasterList { get; set; }

        protected BaseChequeListPresenter(TView view)
            : base(view)
        {
            PaymentModel = new CHEQUE_PAYMENT_BL();

            if (view is IMasterBindingSource)
            {
                MasterBs = ((IMasterBindingSource)view).MasterBindingSource;
            }
            else
            {
                MasterBs = new BindingSource();
            }

            if (view is IDetailBindingSource)
            {
                DetailBs = ((IDetailBindingSource)view).DetailBindingSource;
            }
            else
            {
                DetailBs = new BindingSource();
            }

            View.SetHotKeyHandler(HotKeyHandler);
            MasterBs.CurrentChanged += MasterBs_CurrentChanged;
        }

        public override void Dispose()
        {
            if (MasterBs != null)
            {
                MasterBs.CurrentChanged -= MasterBs_CurrentChanged;
            }
        }

        protected virtual void HotKeyHandler(KeyEventArgs keys)
        {

        }

        protected virtual void MasterBs_CurrentChanged(object sender, EventArgs e)
        {
            // With no current row the cast yields null, and the detail source gets a null data
            // source, which clears the item grid.
            var master = (CHEQUE)MasterBs.Current;
            DetailBs.DataSource = master?.CHEQUE_ITEMS;
            DetailBs.ResetBindings(false);
            View.BindDetail(DetailBs);
        }

        protected virtual void FillTotalInto()
        {
        }

        public override void ShowView()
        {
            // Order matters here. The master source is rebound from MasterList first, which can
            // raise CurrentChanged and so refill the detail source. Only then are both sources
            // handed to the view and the totals filled.
            MasterBs.DataSource = MasterList;
            MasterBs.ResetBindings(true);
            View.BindList(MasterBs);
            View.BindDetail(DetailBs);
            FillTotalInto();
            base.ShowView();
        }
    }
}
