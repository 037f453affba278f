using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;

namespace ReplicationUI.Forms
{
    /// <summary>
    /// Форма для долгих запросов в базу.
    /// </summary>
    public partial class ProgressFormWithCancel : Form
    {

        const Int32 AW_HIDE = 0X00010000;
        const Int32 AW_BLEND = 0X00080000;
        /// <summary>
        /// Данная функция устанавливает тип эффекта который будет использован при проявлении и исчезновении окна.
        /// </summary>
        /// <param name="hwand"> Указатель HANDLE на окно, которое будет анимировано. </param>
        /// <param name="dwTime"> Указывает длительность анимации окна. </param>
        /// <param name="dwFlags"> Определяет тип анимации окна. </param>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int AnimateWindow(IntPtr hwand, int dwTime, int dwFlags);

        SynchronizationContext mUiContext;
        Thread mThreadWorker;
        bool isFinished;
        private Action mActionCancel { get; set; }
        private Action mActionWork { get; set; }
        private object[] mParameterArr;

        public ProgressFormWithCancel():this("Необходимо подождать", 
            "Выполнение запроса")
        {
        }

        /// <param name="aCaption"> Заголовок формы </param>
        /// <param name="aTitle"> Пояснение действия, которое необходимо подождать </param>
        public ProgressFormWithCancel(string aCaption, string aTitle)
        {
            InitializeComponent();
            Text = aCaption;
            labelControl.Text = aTitle;
            simpleButtonCancel.Visible = false;
        }

        #region Animation

        private void ProgressFormWithCancel_Load(object sender, EventArgs e)
        {
            AnimateShow();
        }

        private void ProgressFormWithCancel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isFinished)
            {
                AnimateHide();
            }
            else
            {
                // This stops the user closing the form (title-bar button, Alt+F4) until the worker
                // sets isFinished.
                e.Cancel = true;
            }
        }

        private void AnimateShow()
        {
            //Проявление формы эффектом похожим на растворение
            try
            {
                AnimateWindow(Handle, 250, AW_BLEND);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            Visible = true;
        }

        private void AnimateHide()
        {
            //Исчезновение формы эффектом похожим на растворение
            try
            {
                AnimateWindow(Handle, 250, AW_HIDE | AW_BLEND);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            // AnimateWindow hides the window itself, and setting Visible keeps the form's state in
            // step.
            Visible = false;
        }
        #endregion Animation

        /// <summary>
        /// Показать форму ожидания.
        /// </summary>
        /// <param name="aAction">Действие, которое необходимо выполнить</param>
        public void Run(Action aAction, params object[] aParameterArr)
        {
            Run(null, aAction, null, aParameterArr);
        }

        /// <summary>
        /// Показать форму ожидания.
        /// </summary>
        /// <param name="aParentForm">Форма вызова</param>
        /// <param name="aAction">Действие, которое необходимо выполнить</param>
        /// <param name="aParameterArr">Массив параметров</param>
        public void Run(Form aParentForm, Action aAction, params object[] aParameterArr)
        {
            Run(aParentForm, aAction, null, aParameterArr);
        }

        /// <summary>
        /// Показать форму ожидания.
        /// </summary>
        /// <param name="aParentForm">Форма вызова</param>
        /// <param name="aAction">Действие, которое необходимо выполнить</param>
        /// <param name="aCancel">Действие, которое необходимо выполнить при отмене</param>
        /// <param name="aParameterArr">Массив параметров</param>
        public void Run(Form aParentForm, Action aAction, Action aCancel, params object[] aParameterArr)
        {
            mActionWork = aAction;
            mActionCancel = aCancel;
            mParameterArr = aParameterArr;
            simpleButtonCancel.Visible = (aCancel != null);
            if (!simpleButtonCancel.Visible)
            {
                // Without a cancel action the form narrows by the button width, e.g. 538 - 63 =
                // 475.
                ClientSize = new Size(ClientSize.Width - simpleButtonCancel.Size.Width, ClientSize.Height);
            }

            isFinished = false;
            // Run must be called on the UI thread, because the worker uses this context without a
            // null check.
            mUiContext = SynchronizationContext.Current;

            mThreadWorker = new Thread((obj) =>
            {
                // The work is posted back to the UI thread and runs there. This thread only puts
                // the calls in order, and Post returns at once.
                mUiContext.Post((param0) =>
                {
                    if (null != mActionWork)
                    {
                        mActionWork();
                    }
                }, null);

                // This is set before Close so that FormClosing lets the close through. It is
                // already true while the posted work may still be running.
                isFinished = true;

                // Send queues behind the posted work on the same UI queue, so Close runs only
                // after the work has returned.
                mUiContext.Send((param0) =>
                {
                    Close();
                }, null);
            })
            {
                // The thread is a background thread so an unfinished worker does not keep the
                // process alive.
                Name = @"ThreadInProgressFormWithCancel",
                IsBackground = true
            };
            // This blocks until Close. The worker is started from Shown.
            ShowDialog(aParentForm);
        }
        private void ProgressFormWithCancel_Shown(object sender, EventArgs e)
        {
            if (null == mThreadWorker)
            {
                Close();
                return;
            }

            //-------------------------------------------
            //Стартуем работу, когда точно есть Handle для формы
            //Иначе в фоновом потоке ссылаемся в UiContext на дескриптор,
            //которого нет.
            //-------------------------------------------
            if (!mThreadWorker.IsAlive)
            {
                mThreadWorker.Start();
            }
        }

        #region Cancel
        private void SimpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (mActionCancel != null) 
            {
                // The dialog stays open after this and closes only when the worker finishes.
                mActionCancel();
            }
        }
        #endregion Cancel

        public delegate void SomeTask(object sender);
    }
}
