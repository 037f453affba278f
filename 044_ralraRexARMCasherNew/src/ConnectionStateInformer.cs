/*
 * Shows one shared warning form about the database going offline or online, on a message loop of
 * its own. The first request starts a BackgroundWorker that runs the form with Application.Run, so
 * the form lives on that worker's thread. Later requests only change the form's state and
 * visibility through BeginInvoke. A lock makes requests run one at a time, and the online
 * callbacks are kept in static properties and copied to the form on every request.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Отвечает за вывод формы с сообщениеми о смене статуса дб
    /// </summary>
    public static class ConnectionStateInformer
    {
        private static readonly object LockObj = new object();
        private static readonly FrmOnOffLineStateWarning FrmWarning = new FrmOnOffLineStateWarning();
        private static readonly BackgroundWorker BackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Holds 0 until the first request starts the form's thread, then 1; nothing here sets it
        /// back, so the thread is started once.
        /// </summary>
        private static int m_State = 0;

        /// <summary>
        /// Both callbacks are handed to the form on every request, including offline ones, so an
        /// offline message keeps the callbacks from the last online message.
        /// </summary>
        public static System.Action ActionOnLineYes { get; set; }
        public static System.Action ActionOnLineNo { get; set; }

        static void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            FrmWarning.Visible = true;
            FrmWarning.TopMost = true;
            FrmWarning.TopLevel = true;
            // Blocks this worker thread in the form's message loop until the form closes.
            Application.Run(FrmWarning);
        }

        /// <summary>
        /// Состояние отображения окна для несения инфы о смене статуса бд
        /// </summary>
        public static EStateShowed StateShowed
        {
            get
            {
                // A hidden form reports None whatever state it holds, and so does a visible form
                // in any state other than OffLine or OnLine.
                if (!FrmWarning.Visible)
                {
                    return EStateShowed.None;
                }
                switch (FrmWarning.State)
                {
                    case EFormShowState.OffLine:
                        return EStateShowed.OffLine;
                    case EFormShowState.OnLine:
                        return EStateShowed.OnLine;
                }

                return EStateShowed.None;
            }
        }

        /// <summary>
        /// Вывести сообщение о смене статуса БД на offline
        /// </summary>
        public static void ShowOfflineMessage()
        {
            ShowStateMessageInternal(EFormShowState.OffLine);
        }

        /// <summary>
        /// Вывести сообщение о смене статуса БД на online
        /// </summary>
        public static void ShowOnlineMessage(System.Action aActionOnLineYes, System.Action aActionOnLineNo)
        {
            ActionOnLineYes = aActionOnLineYes;
            ActionOnLineNo = aActionOnLineNo;
            ShowStateMessageInternal(EFormShowState.OnLine);
        }

        /// <summary>
        /// Вывести сообщение о смене статуса БД на передаваемый
        /// </summary>
        /// <param name="aState">Новое состояние сервера</param>
        private static void ShowStateMessageInternal(EFormShowState aState)
        {
            try
            {
                lock (LockObj)
                {
                    FrmWarning.ActionOnLineYes = ActionOnLineYes;
                    FrmWarning.ActionOnLineNo = ActionOnLineNo;
                    if (m_State == 0)
                    {
                        m_State = 1;
                        FrmWarning.State = aState;
                        // Subscribed only on this first path, so the handler is attached once and
                        // the worker runs once.
                        BackgroundWorker.DoWork += backgroundWorker_DoWork;
                        BackgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        if (aState == EFormShowState.Hide)
                        {
                            if (FrmWarning.Visible && FrmWarning.InvokeRequired)
                            {
                                FrmWarning.BeginInvoke(new System.Action(() => { FrmWarning.Visible = false; }));
                            }
                        }
                        else
                        {
                            // The form belongs to the worker thread, so changes are posted with
                            // BeginInvoke; when InvokeRequired is false, for example before the
                            // form's handle exists, the change is not applied.
                            if (FrmWarning.State != aState && FrmWarning.InvokeRequired)
                            {
                                FrmWarning.BeginInvoke(new System.Action(() => { FrmWarning.State = aState; }));
                            }
                            if (!FrmWarning.Visible && FrmWarning.InvokeRequired)
                            {
                                FrmWarning.BeginInvoke(new System.Action(() => { FrmWarning.Visible = true; }));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a broken warning form does not stop the caller.
                ARMLogger.Error(string.Format("Не удалось Вывести сообщение о смене статуса БД:{0} ", aState));
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
            }
        }
    }
}
