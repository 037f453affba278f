using System;
using System.Runtime.InteropServices;

    /// <summary>
    /// Holds the assembly date.
    /// </summary>
    [ComVisible(true)]
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=false)]
    public sealed class AssemblyDateAttribute : Attribute
    {
        /// <summary>
        /// Gets the assembly date.
        /// </summary>
        /// <value>The assembly date.</value>
        public DateTime AssemblyDate { get {return(dt);} }

        /// <summary>
        /// Public constructor.
        /// </summary>
        public AssemblyDateAttribute()
        {
        }
        /// <summary>
        /// The date is fixed here rather than read at build time, so every instance reports the
        /// same value until this line is edited.
        /// </summary>
        private readonly static DateTime dt = new DateTime(2021, 12, 1);
    }
