using System;
using System.Runtime.InteropServices;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Вызовы Windows API (user32), которыми элементы управления меняют стиль своего окна.
    /// </summary>
    public static class UtilsApi
    {
        [DllImport("user32.dll")]
        public static extern int GetWindowLongA(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLongA(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
