/*
 * Provides a status strip that shows the current user, a stretching filler and a clock. One static
 * System.Timers.Timer ticking every second is shared by all instances: each bar subscribes when
 * its control is created and unsubscribes when its handle is destroyed. Elapsed fires on a
 * thread-pool thread, so the handler marshals SetTime to the UI thread through Invoke. The user
 * label follows ArmSecurityManager.UserChanged.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using ralraRex.ARMCasher;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Статусбар, который используется в ARM
    /// </summary>
    public class ARMStatusBar : StatusStrip
    {
        // Таймер для обновления времени.
        // Делается видимым полем класса, чтобы не "убили" сборщики потоков в WorkingSetMode
        private static readonly System.Timers.Timer ClockTimer;
        

        static ARMStatusBar()
        {
            // Created and started once, before any bar exists; its one-second interval sets the
            // clock's update rate.
            ClockTimer = new System.Timers.Timer(1000);
            ClockTimer.Start();
        }

        /// <summary>
        /// The three labels are built at control creation rather than in a constructor, so the
        /// security context is read only at run time, outside the designer.
        /// </summary>
        protected override void OnCreateControl()
        {
            this.Text = string.Empty;
            this._sbpUser = new ToolStripStatusLabel();
            this._sbpFill = new ToolStripStatusLabel();
            this._sbpClock = new ToolStripStatusLabel();
            // sbpUser
            this._sbpUser.AutoSize = true;
            this._sbpUser.BorderSides = ToolStripStatusLabelBorderSides.All;
            this._sbpUser.Name = "sbpUser";
            this._sbpUser.Size = new Size(113, 17);
            if (!DesignMode)
            {
                this._sbpUser.Text = string.Format("Пользователь: {0}", SecurityContextEx.Context.User.Name);
            }
            // sbpFill
            this._sbpFill.AutoSize = false;
            this._sbpFill.BorderSides = ToolStripStatusLabelBorderSides.All;
            this._sbpFill.Name = "sbpFill";
            // Spring lets the filler take the spare width, which pushes the clock to the right
            // edge.
            this._sbpFill.Spring = true;
            this._sbpFill.Size = new Size(10, 17);
            this._sbpFill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // sbpClock
            this._sbpClock.AutoSize = true;
            this._sbpClock.BorderSides = ToolStripStatusLabelBorderSides.All;
            this._sbpClock.Name = "sbpClock";
            this._sbpClock.Size = new Size(60, 17);
            this._sbpClock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // This long time string is shown only until the first tick replaces it with the full
            // date and time.
            this._sbpClock.Text = DateTime.Now.ToLongTimeString();
            this.Items.AddRange(new ToolStripItem[] { _sbpUser, _sbpFill, _sbpClock });
            // Установить таймер на обновление часов
            if (!DesignMode)
            {
                ClockTimer.Elapsed += _clockTimer_Elapsed;
            }
            this.HandleDestroyed += ARMStatusBar_HandleDestroyed;
            base.OnCreateControl();
            ArmSecurityManager.UserChanged += ArmSecurityManager_UserChangedHandler;
        }

        void ArmSecurityManager_UserChangedHandler(object sender, UserChangedEvent e)
        {
            // Raised by the security manager whenever the user changes, so the label tracks the
            // new user without a rebuild.
            _sbpUser.Text = string.Format("Пользователь: {0}", e.NewUser.Name);
        }

        private void ARMStatusBar_HandleDestroyed(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                ClockTimer.Elapsed -= _clockTimer_Elapsed;
            }
        }

        #region Часы с показом времени
        /// <summary>
        /// Время
        /// </summary>
        private ToolStripStatusLabel _sbpClock;

        /// <summary>
        /// Делегат установки значения времени
        /// </summary>
        private delegate void SetTimeDelgate();

        /// <summary>
        /// Установить время
        /// </summary>
        private void SetTime()
        {
            // The label is null until OnCreateControl runs, so an early tick does nothing.
            if (_sbpClock == null)
                return;

            _sbpClock.Text = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
        }

        /// <summary>
        /// Any exception from Invoke is swallowed, e.g. when the handle is destroyed between the
        /// IsHandleCreated check and the call.
        /// </summary>
        void _clockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Иногда ловит ситуации, когда окно закрывается, по таймеру все еще срабатывает Elapsed и здесь нет Handle
                if(IsHandleCreated)
                    Invoke(new SetTimeDelgate(SetTime));
            }
            catch
            {
            }
        }
        #endregion

        private ToolStripStatusLabel _sbpFill;
        private ToolStripStatusLabel _sbpUser;
    }
}
