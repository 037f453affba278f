/*
 * Holds a process-wide settings-type array any code may replace; null until set.
 */
using System;

namespace ralraRex.UpdateServer
{
    public static class TaskTypeCache
    {
        public static Type[] TaskSettingsTypes { get; set; }
    }
}
