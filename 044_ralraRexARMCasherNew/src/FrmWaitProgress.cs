using System.ComponentModel;
using ralraRex.ARMCasher.Loyalty.Forms;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// «Подождите…» на время поиска: окно ожидания FrmWaiting без ограничения по времени; ошибка
    /// работы пишется в журнал (результат работы тогда не задан).
    /// </summary>
    public class FrmWaitProgress : FrmWaiting
    {
        /// <summary>Работа, которую ждёт окно.</summary>
        public BackgroundWorker BackgroundWorker
        {
            get { return BkWorker; }
        }

        /// <summary>Текст окна.</summary>
        public string MessageText
        {
            get { return Message.Text; }
            set { Message.Text = value; }
        }

        public FrmWaitProgress()
        {
            Message.Text = "Поиск...";
            BkWorker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                    ARMLogger.Error(e.Error.ToString());
            };
        }
    }
}
