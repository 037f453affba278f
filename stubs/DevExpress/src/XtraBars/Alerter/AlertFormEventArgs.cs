// Stand-in for DevExpress.XtraBars.Alerter.AlertFormEventArgs: an alert window about to be shown.
using System;

namespace DevExpress.XtraBars.Alerter
{
    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);

    public class AlertFormEventArgs : EventArgs
    {
        public AlertFormEventArgs(AlertFormCore form) { AlertForm = form; }

        public AlertFormCore AlertForm { get; private set; }
    }
}
