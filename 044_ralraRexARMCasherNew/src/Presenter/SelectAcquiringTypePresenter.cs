using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMPinpad;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Выбор платёжного терминала для оплаты или возврата по карте (окно FrmSelectPinpad): доступны
    /// терминалы, включённые в настройках кассы; для предоплаты интернет-заказа онлайн — только он.
    /// </summary>
    public class SelectAcquiringTypePresenter
    {
        private const string IngenicoTitle = "Финсервис";
        private const string InpasTitle = "МКБ";

        /// <summary>Выбранный терминал; PinpadType.None — кассир отказался от выбора.</summary>
        public PinpadType ShowView()
        {
            return ShowView(null);
        }

        /// <summary>
        /// Выбранный терминал для оплаты чека; выбор «Подари Жизнь» (терминал Сбербанка) отмечается
        /// в чеке (GiveLife).
        /// </summary>
        public PinpadType ShowView(CHEQUE cheque)
        {
            bool prepaymentOnline = cheque != null && cheque.IS_ONLINE_INTERNET_AQUIRING;
            using (FrmSelectPinpad form = new FrmSelectPinpad(IngenicoTitle, InpasTitle, prepaymentOnline))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return PinpadType.None;
                if (cheque != null)
                    cheque.GiveLife = form.PinpadType == PinpadType.Sber && form.SberGiveLife;
                return form.PinpadType;
            }
        }
    }
}
