// Stand-in for DevExpress.XtraBars.Alerter.AlertFormWidthEventArgs: asks for the width of an alert window.
using System;

namespace DevExpress.XtraBars.Alerter
{
    public delegate void GetDesiredFormWidthEventHandler(object sender, AlertFormWidthEventArgs e);

    public class AlertFormWidthEventArgs : EventArgs
    {
        public AlertFormWidthEventArgs(int width) { Width = width; }

        public int Width { get; set; }
    }
}
