/*
 * Groups jobs with the settings they share, starts them together and decides when the cash session
 * may close. The constructor points each job's Manager at this instance, which is how jobs reach
 * Settings. Settings must therefore be assigned before any job reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    public class JobManager
    {
        public List<Job> Jobs { get; set; }
        public BusinessLogic.Settings Settings { get; set; }

        public JobManager(params Job[] jobs)
        {
            this.Jobs = new List<Job>();
            foreach (var job in jobs)
            {
                job.Manager = this;
            }
            this.Jobs.AddRange(jobs);
        }

        /// <summary>
        /// The outer task waits on every job's Run task, so it finishes only when all jobs do; the
        /// looping jobs never end.
        /// </summary>
        public Task StartWork()
        {
            var task = Task.Factory.StartNew(() =>
            {
                var tasks = new List<Task>();

                foreach (var job in this.Jobs)
                {
                    tasks.Add(job.Run());
                }
                Task.WaitAll(tasks.ToArray());
            });

            return task;
        }

        /// <summary>
        /// True only when a session id and a session date are set and the local time is at or past
        /// today's closing time; the date's value itself is not compared. Example: with 23:00
        /// enabled in the option, 23:05 gives true and 22:59 gives false.
        /// </summary>
        public bool CanCloseSession()
        {
            if (this.Settings.IdCashSessionGlobal != Guid.Empty)
            {
                if (this.Settings.SessionDate != null && this.Settings.SessionDate.HasValue)
                {
                    var now = DateTime.Now;
                    var today = new DateTime(now.Year, now.Month, now.Day);

                    var xmlValue = CommonEx.SysOption.GetValue("ARM_CLOSE_SESSION_TIME");

                    var xml = new System.Xml.XmlDocument();
                    CommonEx.StockFilter.New.TimeSettings timeSettings;
                    // A missing or unparsable option falls back to default TimeSettings; unless
                    // Enabled is set, the built-in TimeCloseSession is used.
                    try
                    {
                        xml.LoadXml(xmlValue);

                        timeSettings = (CommonEx.StockFilter.New.TimeSettings)MetaData.Server.ObjectXmlSerializer.FromXml(xml, typeof(CommonEx.StockFilter.New.TimeSettings));
                    }
                    catch
                    {
                        timeSettings = new CommonEx.StockFilter.New.TimeSettings();
                    }

                    TimeSpan ts = global::AtolOnline.BusinessLogic.Format.TimeCloseSession;
                    if (timeSettings.Enabled)
                    {
                        ts = new TimeSpan(timeSettings.Hours, timeSettings.Minutes, timeSettings.Seconds);
                    }

                    today = today.Add(ts);

                    return now >= today;
                }
            }

            return false;
        }
    }
}
