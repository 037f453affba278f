namespace ralraRex.Kiz.ErrorNotify
{
    using BusinessObject;
    using MetaData.Client;
    using MetaData;
    using MetaData.Core;
    using MetaData.Extensions;

    using Server;

    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>  Оповещение об ошибках КИЗ. </summary>
    public static class MessageHandler
    {
        /// <summary>  The kiz error notify bl. </summary>
        private static KIZ_ERR_NOTIFY_BL kizErrNotifyBl;

        /// <summary>  Сообщение об ошибке КИЗ. </summary>
        private static KizErrNotifiesForm kizErrNotifiesForm;
            
        /// <summary>  Инициализация. </summary>
        public static void Init()
        {
            // Unsubscribing first makes repeated Init calls safe: each handler stays attached
            // exactly once.
            Notifier.MessageInitEvent -= Notifier_MessageInitEvent;
            Notifier.MessageInitEvent += Notifier_MessageInitEvent;
            Notifier.SendMessageToHandleEvent -= Notifier_SendMessageToHandleEvent;
            Notifier.SendMessageToHandleEvent += Notifier_SendMessageToHandleEvent;
            kizErrNotifyBl = new KIZ_ERR_NOTIFY_BL();
        }

        /// <summary>
        ///  Оповещение об ошибках в КИЗ.
        /// </summary>
        /// <param name="sender">  Источник события. </param>
        /// <param name="e">       Параметры события. </param>
        private static void Notifier_MessageInitEvent(object sender, EventArgs e)
        {
            // The message body carries the alert's global id as text.
            var mea = e as MessageEventArgs;
            Guid? csOld = Utils.GetGuid(mea.Value.Message);

            // Обрабатывать оповещения, полученные через OnMessageEvent() не нужно.
            if (csOld == null || csOld == Guid.Empty)
                return;

            int countUnhandledMessages = 0, countAllMessages = 0;
            KIZ_ERR_NOTIFY obj = null;

            // Получаем детали полученного оповещения
            obj = kizErrNotifyBl.LoadSingle(csOld.Value, true, false);

            // An alert that cannot be loaded produces no pop-up.
            if (obj == null)
                return;
            
            // получаем права на роли пользователя.
            var securityProvider = SecurityContextEx.Context.SecurityProvider;
            var rolesUser = securityProvider.User2RoleByUser(SecurityContextEx.Context.User.Id_user_global);

            var kerNotifyRoles = obj.ROLES;

            // Admins always pass; otherwise at least one of the alert's roles must match a user
            // role, compared as strings.
            if (!SecurityContextEx.Context.User.Is_admin && kerNotifyRoles != null && !kerNotifyRoles.Any(rn => rolesUser.Any(ru => ru.Id_role == rn.ID_ROLE.ToString())))
            {
                // Если данная роль не является администратора, 
                // то он должен получать оповещения только по своей принадлежности к каждой роли
                return;
            }

            // Загружаем оповещения, которые не обработаны.
            countUnhandledMessages = kizErrNotifyBl.SetKizErrorForProcessing(csOld.Value);
            
            // Загружаем кол-во необработанных оповещений для текущего пользователя.
            countAllMessages = kizErrNotifyBl.LoadMessagesCount(
                SecurityContextEx.Context.User.Id_user_global, 
                SecurityContextEx.Context.User.Is_admin);

            // Getting message text
            var text = string.Format(
                "Новых сообщений {1} шт.{0}{2}",
                Environment.NewLine,
                countUnhandledMessages > 0 ? countUnhandledMessages : countAllMessages,
                countUnhandledMessages > 0 && obj != null ? obj.ERR_TEXT : string.Empty);

            if (countUnhandledMessages > 0 || countAllMessages > 0)
            {
                var msg = new ErrorMessage(text);
                // Both counts travel in Keys as strings.
                msg.Keys.Add(countUnhandledMessages.ToString());
                msg.Keys.Add(countAllMessages.ToString());
                var msgArg = new MessageEventArgs(msg);
                Notifier.OnMessageEvent(null, msgArg);
            }
        }

        /// <summary>
        ///  Показывает форму оповещений об ошибках КИЗ.
        /// </summary>
        /// <param name="sender">  Источник события. </param>
        /// <param name="e">       Событие. </param>
        private static void Notifier_SendMessageToHandleEvent(object sender, EventArgs e)
        {
            // Only one notifications form exists at a time; the close handler clears the field so
            // the next message can open one.
            if (kizErrNotifiesForm != null)
                return;

            var mea = e as MessageEventArgs;
            Guid? csOld = null;

            if (mea != null)
                csOld = Utils.GetGuid(mea.Value.Message);
            
            kizErrNotifiesForm = new KizErrNotifiesForm();
            kizErrNotifiesForm.CloseEvent += kizErrNotifiesForm_CloseEvent;
            kizErrNotifiesForm.Init(csOld);

            var form = sender as Form;

            // нижняя правая сторона экрана
            if (form != null)
            {
                var widhtPoint = form.Width - kizErrNotifiesForm.Width;
                // Example: form height 800, popup 200 gives y = 600.
                var heightPoint = form.Height - kizErrNotifiesForm.Height;
                kizErrNotifiesForm.Location = new Point(widhtPoint, heightPoint);
                kizErrNotifiesForm.Show(form);
            }
        }

        /// <summary>  The kiz error notifies form close event. </summary>
        /// <param name="sender">  Источник события. </param>
        /// <param name="e">       Параметры события. </param>
        private static void kizErrNotifiesForm_CloseEvent(object sender, EventArgs e)
        {
            // Clearing the reference lets the next message open a new form.
            kizErrNotifiesForm = null;
        }

        /// <summary>  Run. </summary>
        /// <param name="kizErrMessage"> The kiz error message. </param>
        public static void Run(KIZ_ERR_MESSAGE kizErrMessage)
        {
            // Получение оповещения об ошибке
            var errorNotify = new KIZ_ERR_NOTIFY_BL().LoadSingle(kizErrMessage.ID_KIZ_ERR_NOTIFY_GLOBAL, true, false);

            var metaReportBl = new MetaExternReport_BL();
            // An empty report id means no print form is linked, so nothing opens.
            if (errorNotify.ID_META_REPORT_GLOBAL != Guid.Empty)
            {
                // Загрузка отчета печатной формы.
                // Он должен быть обязательно привязан к объекту печатной формы.
                var tuple = metaReportBl.LoadWithAssemblyName(errorNotify.ID_META_REPORT_GLOBAL);
                // Reports that are not document print forms are ignored silently.
                if (tuple != null && tuple.Item1 is IDocumentPrintForm)
                {
                    // Получаем отчет печатной формы
                    IDocumentPrintForm document = (IDocumentPrintForm)tuple.Item1;
                    // Создаем строку таблицы для привязки её к отчету печатной формы.
                    DataRowItem dri = new DataRowItem();
                    // The message is converted to a table row so the print form can bind to it.
                    dri.Row = kizErrMessage.ToDataRow();

                    // Строим отчет
                    var report = document.GetReportForm(dri);
                    if(report != null)
                        report.Show();
                }
            }
        }
    }
}
