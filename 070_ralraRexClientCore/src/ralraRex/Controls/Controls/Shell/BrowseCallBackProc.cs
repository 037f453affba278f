/*
 * Native callback signature: stdcall and Unicode, taking a window handle, a message and two
 * pointer arguments, and returning an int.
 */
using System;
using System.Runtime.InteropServices;

namespace ralraRex.Controls.Controls.Shell
{
    [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
    internal delegate int BrowseCallBackProc(IntPtr hwnd, int msg,
                                             IntPtr lp, IntPtr wp);            
}
