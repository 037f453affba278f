using System;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.View;
using ralraRex.Survey.BusinessObjects;
using ralraRex.Survey.Client;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Презентер экрана продажи АП (AppConfigurator.EnableAP): к общему поведению добавляет
    /// запросы, которые есть только у FrmSaleChequeAp — интернет-заказы, оплату по безналу без
    /// эквайринга (Shift+F11) и анкетирование покупателя (Shift+S); электронный рецепт (Ctrl+E)
    /// у этой формы — своё событие, обработчик общий.
    /// </summary>
    public class MainApPresenter : MainPresenter
    {
        private new FrmSaleChequeAp View
        {
            get { return (FrmSaleChequeAp)base.View; }
        }

        public MainApPresenter(FrmSaleChequeAp view) : base(view)
        {
            view.ShowInternetOrdersRequest += OnShowInternetOrdersRequest;
            view.NoCashPaymentWithoutAcquiringRequest += OnNoCashPaymentWithoutAcquiringRequest;
            view.TakeSurveyEvent += OnTakeSurvey;
            view.ShowGoodsRetailRecipeRequest += OnShowGoodsRetailRecipeRequest;
        }

        /// <summary>
        /// Интернет-заказы: выданный на форме заказ становится текущим чеком.
        /// </summary>
        private void OnShowInternetOrdersRequest(object sender, ShowInternetOrdersRequestEvent e)
        {
            CHEQUE cheque;
            using (var presenter = new InternetOrdersPresenter(new FrmInternetOrders()))
            {
                presenter.ShowView(out cheque);
            }

            if (cheque == null)
                return;

            CurrentChequeInfo.Cheque = cheque;
            RefreshView(true);
        }

        /// <summary>
        /// Shift+F11: чек оплачивается безналичным платежом, внесённым кассиром вручную (без
        /// пинпада), и печатается как обычный, не через эквайринг.
        /// </summary>
        private void OnNoCashPaymentWithoutAcquiringRequest(object sender, EventArgs e)
        {
            CHEQUE cheque = CurrentChequeInfo.Cheque;
            if (cheque.CHEQUE_ITEMS.Count == 0)
                return;

            FrmAddChequePayment.Mode mode = AppConfigurator.IsGardeliaLic
                ? FrmAddChequePayment.Mode.Bank
                : FrmAddChequePayment.Mode.Sber;
            if (FrmAddChequePayment.ShowForm(mode, cheque) != DialogResult.OK)
            {
                RefreshView(true);
                return;
            }

            OnPrintChequeRequest(new PrintChequeRequestEventArgs(false, false, false));
        }

        /// <summary>
        /// Shift+S: анкета покупателя по текущему чеку (вопросы для своей аптеки); ответы
        /// сохраняет сама анкета.
        /// </summary>
        private void OnTakeSurvey(object sender, EventArgs e)
        {
            Guid idContractor = DataSyncBL.Instance.ContractorSelf != null
                ? DataSyncBL.Instance.ContractorSelf.ID_CONTRACTOR_GLOBAL
                : Guid.Empty;
            var survey = new SURVEY(idContractor, CurrentChequeInfo.Cheque.ID_CHEQUE_GLOBAL);
            using (var form = new SurveyForm())
            {
                survey.OnSurveyResponse += form.survey_OnSurveyResponse;
                survey.Start();
            }
        }
    }
}
