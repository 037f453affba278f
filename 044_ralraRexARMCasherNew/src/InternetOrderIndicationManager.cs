/*
 * Polls internet orders on background timers and turns the results into an icon count, pop-up
 * notifications, and an express-order indicator with a modal reminder. The constructor creates up
 * to three System.Timers.Timer instances depending on configuration and runs each handler once
 * right away. Init then starts the timers, and Dispose stops and frees whichever ones exist. All
 * handlers share one SortedOrders instance and the express timestamp list, so they refresh and
 * read them under refreshMutex. Elapsed runs on thread-pool threads, so dialogs, indicator updates
 * and notifications are posted to the control's thread with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Notifications;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasherNew
{
    class InternetOrderIndicationManager : IDisposable
    {
        /// <summary>
        /// Calls RefreshIconStatus every minute. It is null when internet order alerts are
        /// configured off, which is why Init and Dispose test it.
        /// </summary>
        private readonly System.Timers.Timer _iconTimer;
        /// <summary>
        /// Fires every N minutes, where N is the integer value of the configured frequency enum. It
        /// is created under the same condition as _iconTimer.
        /// </summary>
        private readonly System.Timers.Timer _notificationTimer;
        /// <summary>
        /// Polls express orders every PollTimerMinutes. It is null when that setting is 0.
        /// </summary>
        private readonly System.Timers.Timer _expressOrderNotificationTimer;

        /// <summary>
        /// Order snapshot that all three handlers refresh and read, so access to it goes through
        /// refreshMutex.
        /// </summary>
        private readonly SortedOrders _currentOrders;
        private readonly UCInternetOrderIndication _control;
        private readonly NotificationManager _notificationManager;

        public event EventHandler ShowInternetOrderForm;
        /// <summary>
        /// Serializes access to _currentOrders and _expressOrderTimestamps, because the three
        /// timers raise Elapsed on thread-pool threads and can overlap.
        /// </summary>
        private object refreshMutex = new object();
        private ARMLabel expressIndicationLabel;
        private PictureBox expressIndicationBox;
        private ImageList imageList;

        /// <summary>
        /// Holds one entry per pending express order, with the time it was first seen or last
        /// included in a reminder. Entries for orders no longer pending are pruned on each poll.
        /// </summary>
        private List<ExpressOrderTimestamp> _expressOrderTimestamps = new List<ExpressOrderTimestamp>();
        /// <summary>
        /// True while the express reminder dialog is open. It is set before the dialog is posted
        /// and cleared by the dialog's closing callback, so no new dialog is built while one is
        /// showing.
        /// </summary>
        private bool _windowOpened;

        /// <summary>
        /// Tracking record for the five-minute express reminder. Recieved is reset to now each time
        /// the order appears in a dialog.
        /// </summary>
        private class ExpressOrderTimestamp
        {
            public Guid IdInternetOrderGlobal { get; set; }
            public string Name { get; set; }
            public DateTime Recieved { get; set; }
        }

        /// <summary>
        /// A null control or notificationManager throws ArgumentNullException. Each enabled timer's
        /// handler is called once synchronously with null arguments, so the indicators are filled
        /// before Init starts the timers.
        /// </summary>
        public InternetOrderIndicationManager(UCInternetOrderIndication control, NotificationManager notificationManager, ARMLabel expressIndicationLabel, PictureBox expressIndicationBox, ImageList imageList)
        {
            this.expressIndicationLabel = expressIndicationLabel;
            this.expressIndicationBox = expressIndicationBox;
            this.imageList = imageList;
            if (control == null)
            {
                throw new ArgumentNullException(nameof(control));
            }

            if (notificationManager == null)
            {
                throw new ArgumentNullException(nameof(notificationManager));
            }

            _control = control;
            _control.OnLMBClick += OnLmbClick;

            _currentOrders = new SortedOrders();

            // Timer intervals are in milliseconds, so 60000 is one minute.
            int oneMinute = 60000;

            if (AppConfigurator.AlarmCashierAboutNewInternetOrders != EInternetOrderIndicationNotifyFrequency.NotShow)
            {
                _iconTimer = new System.Timers.Timer(oneMinute);
                _iconTimer.Elapsed += IconTimerOnElapsed;
                IconTimerOnElapsed(null, null);

                // The enum value serves as a minute count: a value of 5 gives 5 * 60000 = 300000
                // ms.
                _notificationTimer = new System.Timers.Timer((int)AppConfigurator.AlarmCashierAboutNewInternetOrders * oneMinute);
                _notificationTimer.Elapsed += NotificationTimerOnElapsed;
                NotificationTimerOnElapsed(null, null);
            }
            else
            {
                // With alerts off, the icon control is hidden and neither order timer exists, so
                // Init starts nothing for them.
                _control.Visible = false;
            }

            _notificationManager = notificationManager;

            // A poll interval of 0 disables the express timer and hides its label and picture box.
            if (AppConfigurator.ExpressOrderNotificationSettings.PollTimerMinutes != 0)
            {
                _expressOrderNotificationTimer = new System.Timers.Timer(AppConfigurator.ExpressOrderNotificationSettings.PollTimerMinutes * oneMinute);
                _expressOrderNotificationTimer.Elapsed += ExpressOrderNotificationTimerElapsed;
                ExpressOrderNotificationTimerElapsed(null, null);

                expressIndicationBox.Visible = true;
                expressIndicationLabel.Visible = true;
            }
            else
            {
                expressIndicationBox.Visible = false;
                expressIndicationLabel.Visible = false;
            }
        }

        /// <summary>
        /// Periodic updates begin only here, because the constructor runs each handler just once.
        /// The icon is refreshed again before the minute timer starts.
        /// </summary>
        public void Init()
        {

            if (_iconTimer != null)
            {
                RefreshIconStatus();
                _iconTimer.Start();
            }

            if (_notificationTimer != null)
            {
                _notificationTimer.Start();
            }

            if (_expressOrderNotificationTimer != null)
            {
                _expressOrderNotificationTimer.Start();
            }
        }

        /// <summary>
        /// Forwards the control's left-click as ShowInternetOrderForm. Nothing happens when there
        /// are no subscribers.
        /// </summary>
        private void OnLmbClick(object sender, EventArgs eventArgs)
        {
            if (ShowInternetOrderForm != null)
                ShowInternetOrderForm(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds at most two notifications, one for new orders and one for saved orders. They are
        /// sent together, and only when at least one exists.
        /// </summary>
        private void NotificationTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            lock (refreshMutex)
            {
                _currentOrders.RefreshOrders();

                var notifies = new List<Notification>();

                if (_currentOrders.HasNewOrders)
                {
                    notifies.Add(GetNotificationsForNew(_currentOrders.NewOrders));
                }

                if (_currentOrders.HasSavedOrders)
                {
                    notifies.Add(GetNotificationForSave(_currentOrders.SavedOrders));
                }

                if (notifies.Any())
                {
                    SendNotifications(notifies);
                }
            }
        }

        /// <summary>
        /// Tracks how long each express order has been pending and shows a modal reminder for
        /// orders waiting five minutes or more. It also updates the express label and image and
        /// sends a notification listing the pending orders.
        /// </summary>
        private void ExpressOrderNotificationTimerElapsed(object sender, ElapsedEventArgs args)
        {
            lock (refreshMutex)
            {
                _currentOrders.RefreshOrders();

                var notifies = new List<Notification>();

                if (_currentOrders.HasExpressOrders)
                {
                    // These snapshots are taken before this poll's additions and removals, so the
                    // filters below compare against the earlier state.
                    var storedTimestampGuids = _expressOrderTimestamps.Select(x => x.IdInternetOrderGlobal).ToList();
                    var pendingGuids = _currentOrders.ExpressOrders.Select(x => x.ID_INTERNET_ORDER_GLOBAL).ToList();

                    // Orders seen for the first time get a timestamp of now. Orders already
                    // tracked keep their earlier time.
                    var ordersToAdd = _currentOrders.ExpressOrders.Where(x => !storedTimestampGuids.Contains(x.ID_INTERNET_ORDER_GLOBAL)).ToList();

                    _expressOrderTimestamps.AddRange(ordersToAdd.Select(x => new ExpressOrderTimestamp()
                    {
                        IdInternetOrderGlobal = x.ID_INTERNET_ORDER_GLOBAL,
                        Name = x.NUMBER_DOC,
                        Recieved = DateTime.Now
                    }));

                    // Drops timestamps for orders that left the express list, so an order that
                    // leaves and later returns starts its five-minute wait again.
                    var ordersToDelete = _expressOrderTimestamps.Where(x => !pendingGuids.Contains(x.IdInternetOrderGlobal)).ToList();
                    _expressOrderTimestamps.RemoveAll(x => ordersToDelete.Contains(x));

                    // The threshold is 5 * 60 = 300 seconds: an order first seen at time t becomes
                    // due at t + 300 s.
                    var expiredOrders = _expressOrderTimestamps.Where(x => (DateTime.Now - x.Recieved).TotalSeconds >= 5 * 60).ToList();
                    // While a dialog is open no new one is built. Due orders stay due, and a later
                    // poll picks them up after the dialog closes.
                    if (!_windowOpened && (expiredOrders.Count > 0))
                    {
                        // Handed to the dialog. It clears _windowOpened so later polls may open
                        // another dialog, and it writes a user log entry for the closing.
                        Action closingCallback = ()  =>
                        {
                            _windowOpened = false;
                            var log = new USER_LOG()
                            {
                                DATE = DateTime.Now,
                                CODE_OP = "ExpressOrderNotificationClosed",
                                ID_USER_GLOBAL = SecurityContextEx.Context.User.Id_user_global.ToString(),
                                USER_FULL_NAME = SecurityContextEx.Context.User.Full_name,
                                ID_CONTRACTOR_GLOBAL = DataSyncBL.Instance.ContractorSelf.ID_CONTRACTOR_GLOBAL,
                                ID_CASH_REGISTER = AppConfigManager.IdCashRegister,
                                COMMENT = "Оповещение ИЗ с экспресс-доставкой просмотрено",
                                ID_USER_LOG_GLOBAL = Guid.NewGuid()
                            };
                            ARMLogger.Info(log);
                        };
                        var form = new FormNotifyExpressOrder(closingCallback);
                        // One due order gets a singular message naming that document. Several
                        // orders get a plural message with all their names.
                        if (expiredOrders.Count == 1)
                        {
                            form.labelText.Text = $"Интернет-заказ {expiredOrders[0].Name} с экспресс-доставкой не собран, срочно приступите к сборке!";
                        }
                        else
                        {
                            // Each name is appended with a trailing comma and space, then TrimEnd
                            // strips the final separator: orders A and B give "A, B".
                            form.labelText.Text = $"Интернет-заказы {expiredOrders.Aggregate("", (s, timestamp) => (s + timestamp.Name + ", ")).TrimEnd(' ', ',')} с экспресс-доставкой не собраны, срочно приступите к сборке!";
                        }
                        // Resetting Recieved delays the next reminder for these orders by another
                        // 300 seconds.
                        foreach (var timestamp in expiredOrders)
                        {
                            timestamp.Recieved = DateTime.Now;
                        }
                        if (!_windowOpened)
                        {
                            _windowOpened = true;
                            Action openingCallback = () =>
                            {
                                // ShowDialog blocks the UI thread until the user closes the form.
                                form.ShowDialog();
                            };
                            var desiredMethod = openingCallback;
                            var log = new USER_LOG()
                            {
                                DATE = DateTime.Now,
                                CODE_OP = "ExpressOrderNotificationOpened",
                                ID_USER_GLOBAL = SecurityContextEx.Context.User.Id_user_global.ToString(),
                                USER_FULL_NAME = SecurityContextEx.Context.User.Full_name,
                                ID_CONTRACTOR_GLOBAL = DataSyncBL.Instance.ContractorSelf.ID_CONTRACTOR_GLOBAL,
                                ID_CASH_REGISTER = AppConfigManager.IdCashRegister,
                                COMMENT = "Оповещение ИЗ с экспресс-доставкой",
                                ID_USER_LOG_GLOBAL = Guid.NewGuid()
                            };
                            ARMLogger.Info(log);
                            // BeginInvoke posts the modal dialog to the UI thread without waiting,
                            // so this timer thread can release the lock on refreshMutex.
                            _control.BeginInvoke(desiredMethod);
                        }
                    }

                    // Индикация в цвете лампочек с кол-вом
                    var orders = _currentOrders.ExpressOrders.Count;
                    // The count is captured here, so the UI lambda shows the value from this poll.
                    if (orders > 0)
                    {
                        notifies.Add(GetNotificationsForExpress(_currentOrders.ExpressOrders));
                        // The label and image go through RunOnUi because this handler may run on a
                        // timer thread. Image index 1 is used while orders are pending, and index
                        // 0 when none are.
                        RunOnUi(() =>
                        {
                            expressIndicationLabel.Text = "EXPRESS: НЕСОБРАННЫЕ ИЗ — " + orders;
                            expressIndicationBox.Image = imageList.Images[1];
                        });
                    }
                }
                else
                {
                    RunOnUi(() =>
                    {
                        expressIndicationLabel.Text = "EXPRESS: ВСЕ ИЗ СОБРАНЫ";
                        expressIndicationBox.Image = imageList.Images[0];
                    });
                    // With no express orders, all tracking is dropped, so any order that appears
                    // later waits a full five minutes.
                    _expressOrderTimestamps.Clear();
                }

                if (notifies.Count > 0)
                {
                    SendNotifications(notifies);
                }
            }
        }

        /// <summary>
        /// Posts the action to the control's thread without waiting when called from another
        /// thread, and runs it inline otherwise.
        /// </summary>
        private void RunOnUi(Action action)
        {
            if (_control.InvokeRequired)
            {
                _control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        private void IconTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            lock (refreshMutex)
            {
                RefreshIconStatus();
            }
        }

        /// <summary>
        /// The badge count is saved plus new orders: 2 saved and 3 new show 5, and 0 hides the
        /// icon. The timer path holds refreshMutex around this call.
        /// </summary>
        private void RefreshIconStatus()
        {
            _currentOrders.RefreshOrders();
            var count = _currentOrders.SavedOrders.Count + _currentOrders.NewOrders.Count;
            if (count > 0)
            {
                _control.ShowIcon(count);
            }
            else
            {
                _control.HideIcon();
            }
        }

        /// <summary>
        /// Lists up to three document numbers, plus a fourth line with the remainder when there are
        /// more: 5 orders give 3 numbers and a line for 2. A capacity of 4 matches that maximum.
        /// </summary>
        private Notification GetNotificationForSave(IEnumerable<INTERNET_ORDER> orders)
        {
            var ordersToShow = orders.Take(3);
            var notificationText = new List<string>(4);
            notificationText.AddRange(ordersToShow.Select(i => i.NUMBER_DOC));

            var otherOrders = orders.Count() - notificationText.Count;
            if (otherOrders > 0)
            {
                notificationText.Add(string.Format("И ещё {0} документов", otherOrders));
            }

            return new Notification(new Guid("9BA9D75E-E1B8-4CE9-AA60-0913B67567EB"), "Необработанные "
                                                                                     +" интернет-заказы",
                notificationText, 10, true, SystemColors.Control);
        }

        /// <summary>
        /// Same layout as GetNotificationForSave, with its own notification Guid and title for new
        /// orders.
        /// </summary>
        private Notification GetNotificationsForNew(IEnumerable<INTERNET_ORDER> orders)
        {
            var ordersToShow = orders.Take(3);
            var notificationText = new List<string>(4);
            notificationText.AddRange(ordersToShow.Select(i => i.NUMBER_DOC));

            var otherOrders = orders.Count() - notificationText.Count;
            if (otherOrders > 0)
            {
                notificationText.Add(string.Format("И ещё {0} документов", otherOrders));
            }

            return new Notification(new Guid("50D8037C-0629-490C-A591-A90F9A43BA26"), "Поступили "
                                                                                     +" интернет-заказы",
                notificationText, 10, true, SystemColors.Control);
        }

        /// <summary>
        /// Same three-plus-remainder layout. The lifetime comes from the express settings, and the
        /// background is Color.Salmon to set these apart.
        /// </summary>
        private Notification GetNotificationsForExpress(IEnumerable<INTERNET_ORDER> orders)
        {
            var ordersToShow = orders.Take(3);
            var notificationText = new List<string>(4);
            notificationText.AddRange(ordersToShow.Select(i => i.NUMBER_DOC));

            var otherOrders = orders.Count() - notificationText.Count;
            if (otherOrders > 0)
            {
                notificationText.Add(string.Format("И ещё {0} документов", otherOrders));
            }

            return new Notification(new Guid("C0DD5845-0032-4A4E-B177-EBACB19B418F"), "Поступили"
                                                                                      +" экспресс-заказы",
                notificationText, AppConfigurator.ExpressOrderNotificationSettings.NotificationLifetime, true, Color.Salmon);
        }

        /// <summary>
        /// Notify is posted with BeginInvoke and not awaited, so the timer thread does not block
        /// while it holds refreshMutex.
        /// </summary>
        private void SendNotifications(IEnumerable<Notification> notifications)
        {
            Action action = () => { _notificationManager.Notify(notifications); };
            _control.BeginInvoke(action);
        }

        /// <summary>
        /// Stops and then disposes each timer that was created; timers that are null were never
        /// created.
        /// </summary>
        public void Dispose()
        {
            if (_iconTimer != null)
            {
                _iconTimer.Stop();
                _iconTimer.Dispose();
            }
            if (_notificationTimer != null)
            {
                _notificationTimer.Stop();
                _notificationTimer.Dispose();
            }
            if (_expressOrderNotificationTimer != null)
            {
                _expressOrderNotificationTimer.Stop();
                _expressOrderNotificationTimer.Dispose();
            }
        }
    }
}
