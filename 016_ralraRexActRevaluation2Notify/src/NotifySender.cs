/*
 * Periodically looks up automatically created revaluation acts in a recent date window and raises
 * a notification that lists them. Run reads the settings and starts a timer. Each tick re-reads
 * the settings and resets the interval from them. It stops early if the settings are unavailable
 * or disabled. Otherwise it loads acts and passes one message with a line per act to Notifier. The
 * static timer and sysOption are shared by both methods.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.CommonEx;

namespace ralraRex.ActRevaluation2Notify
{
    public class NotifySender
    {
        private static System.Timers.Timer timer;
        private static SysOptionNotifyAboutUnprocActRevaluationAuto sysOption = new SysOptionNotifyAboutUnprocActRevaluationAuto();       
                
        public static void Run() 
        {
            sysOption = GetNotifyParameters();
            timer = new System.Timers.Timer();
            // NotifyPeriod is in minutes, so 5 gives 300000 ms; without settings the interval
            // falls back to 600000 ms, ten minutes.
            timer.Interval = sysOption != null ? sysOption.NotifyPeriod * 60 * 1000 : 600000;            
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        /// <summary>
        /// Returns the freshly read settings only when they are non-null and differ from the cached
        /// ones; any exception yields null, otherwise the cached value is kept.
        /// </summary>
        private static SysOptionNotifyAboutUnprocActRevaluationAuto GetNotifyParameters()
        {
            try
            {
                string opt = SysOption.GetValue("NOTIFY_ABOUT_UNPROC_ACT_REVALUATION_AUTO");
                var res = SysOption.Deserialize<SysOptionNotifyAboutUnprocActRevaluationAuto>(opt);
                if (res != null && (sysOption == null || ! sysOption.Equals(res)))
                {
                    return res;
                }
            }
            catch (Exception)
            {
                return null;
            }
            return sysOption;
        }

        private static void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            sysOption = GetNotifyParameters();
            // A failed read skips this tick, but the timer keeps running with its previous
            // interval.
            if (sysOption == null) return;
            timer.Interval = sysOption.NotifyPeriod * 60 * 1000;            
            if (! sysOption.Enabled) return;
            var d = DateTime.Now;
            var st = new DateTime(d.Year, d.Month, d.Day);
            var checkPeriod = new TimeSpan(sysOption.CheckPeriod, 0, 0, 0);
            // With CheckPeriod 3 the window runs from midnight three days ago to next midnight.
            var horizon = st.Subtract(checkPeriod);
            var finish = st.AddDays(1);
            var qb = new ACT_REVALUATION2_BL();
            var res = qb.LoadAutoCreated(horizon, finish);
            if (res != null && res.Any())
            {
                var msg = "Неотработанные акты переоценки, отработайте вручную:";
                // The header line comes first, followed by one line per act with its mnemocode and
                // date.
                var keys = new List<string> { msg };
                res.ForEach(a => keys.Add(string.Format("№ {0} от {1}", a.MNEMOCODE, a.DATE)));

                var error = new ErrorMessage(msg);
                error.Keys.AddRange(keys);
                error.Sender = EMessageSender.TimerEvent;
                Notifier.OnMessageEvent(null, new MessageEventArgs(error));
            }
        }
    }
}
