/*
 * Keeps the process-wide current security context in static state, with a stack that saves and
 * restores it around a temporary switch. The user properties USER_GUID, ID_USER and USER_NAME all
 * read through CurrentUser, which throws when nobody is logged in. UserInterface returns null in
 * that case instead of throwing. Nothing here is synchronized, so all threads see and change the
 * same context.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Текущий контекст безопасности программы и сведения о вошедшем пользователе.
    /// </summary>
    public static class SecurityContextEx
    {
        private static ISecurityContext context;
        /// <summary>
        /// PushContext and PopContext must be paired by callers; a null context can be pushed and
        /// later restored.
        /// </summary>
        private static readonly Stack<ISecurityContext> saved = new Stack<ISecurityContext>();

        public static ISecurityContext Context
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>Сохраняет текущий контекст (например, перед входом другим пользователем).</summary>
        public static void PushContext()
        {
            saved.Push(context);
        }

        /// <summary>Возвращает контекст, сохранённый последним PushContext.</summary>
        public static void PopContext()
        {
            // Popping an empty stack leaves the current context as it is and does not throw.
            if (saved.Count > 0)
                context = saved.Pop();
        }

        /// <summary>Вошёл ли пользователь.</summary>
        public static bool IsLogin()
        {
            return context != null && context.User != null;
        }

        private static User CurrentUser
        {
            get
            {
                // Fails with InvalidOperationException when there is no context or it has no user,
                // so the user properties never return defaults for a missing login.
                if (!IsLogin())
                    throw new InvalidOperationException("Пользователь не вошёл в программу");
                return context.User;
            }
        }

        public static Guid USER_GUID
        {
            get { return CurrentUser.Id_user_global; }
        }

        /// <summary>Числовой код пользователя (USER_NUM), которым помечаются документы.</summary>
        public static long ID_USER
        {
            get { return CurrentUser.User_num; }
        }

        public static string USER_NAME
        {
            get
            {
                User user = CurrentUser;
                // Falls back to the login Name when Full_name is null or empty.
                return string.IsNullOrEmpty(user.Full_name) ? user.Name : user.Full_name;
            }
        }

        /// <summary>Меню и панель вошедшего пользователя.</summary>
        public static MetaUserInterface UserInterface
        {
            // Returns null without throwing when no context is set; it can also be null if the
            // context itself has no interface.
            get { return context == null ? null : context.UserInterface; }
        }
    }
}
