// Stand-in for DevExpress.Data.SelectionChangedEventArgs: the selection of a view changed.
using System;

namespace DevExpress.Data
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
    }
}
