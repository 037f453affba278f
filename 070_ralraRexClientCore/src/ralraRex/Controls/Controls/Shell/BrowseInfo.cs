/*
 * Managed mirror of a native browse-dialog structure. Sequential Unicode layout keeps fields in
 * declaration order, so reordering or retyping any field breaks the native call.
 */
using System;
using System.Runtime.InteropServices;

namespace ralraRex.Controls.Controls.Shell
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct BrowseInfo
    {
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string displayname;

        [MarshalAs(UnmanagedType.LPTStr)]
        public string title;
        public Int32 flags;
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public BrowseCallBackProc callback;
        public IntPtr lparam;
    }   
}
