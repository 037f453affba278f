/*
 * COM interop view of the IMalloc allocator interface, imported by interface id and derived from
 * IUnknown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ralraRex.Controls.Controls.Shell
{
    /// <summary>
    /// Interface exposing the native COM memory allocation and freeing methods.
    /// </summary>
    [ComVisible(false)]
    [ComImport]
    [Guid("00000002-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMalloc
    {
        /// <summary>
        /// PreserveSig returns native results directly instead of turning HRESULTs into exceptions.
        /// Calls map to vtable slots in declaration order, so these members must not be reordered.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Alloc(IntPtr cb);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr Realloc(IntPtr pv, IntPtr cb);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void Free(IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        IntPtr GetSize(IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        int DidAlloc(IntPtr pv);

        [MethodImplAttribute(MethodImplOptions.PreserveSig)]
        void HeapMinimize();
    }
}
