/*
 * Assembly-level attribute, usable once per assembly, that exposes a fixed date.
 */
using System;

namespace ralraRex.EShop.Data
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class AssemblyDateAttribute : Attribute
    {
        /// <summary>
        /// Static, so every instance's AssemblyDate returns this same value, whatever the
        /// constructor receives.
        /// </summary>
        private static readonly DateTime dt = new DateTime(2021, 12, 1);

        public AssemblyDateAttribute() : base() { }
        public DateTime AssemblyDate { get { return dt; } }
    }
}
