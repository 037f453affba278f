/*
 * Sets up the shared exchange-file import for users, reading User.txt into #user and applying it
 * with ALRAREL_USERS_UPDATE. Each row gets its PasswordHash computed in Transform.
 */
using System;
using System.Text;
using ralraRex.UpdateServer.Common.Tasks;
using System.IO;
using System.Security.Cryptography;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
    class UserProcessor : ExchangeFileProcessor<User>
    {
        protected override string ProcessName
        {
            get { return "Загрузка пользователей"; }
        }

        protected override string FileName
        {
            get { return "User.txt"; }
        }

        /// <summary>
        /// Overwrites PasswordHash on the record it receives and returns that same record.
        /// </summary>
        protected override User Transform(User t)
        {
            t.PasswordHash = GeneratePasswordHash(t.UserName, "123");
            return t;
        }
        /// <summary>
        /// Hashes the UTF-16 bytes of login followed by password with MD5, giving 16 bytes that
        /// Base64 turns into 24 characters ending in ==.
        /// </summary>
        private string GeneratePasswordHash(string login, string password)
        {
            var origBytes = Encoding.Unicode.GetBytes(login + password);
            var hasher = MD5.Create();
            var hashBytes = hasher.ComputeHash(origBytes);
            return Convert.ToBase64String(hashBytes);
        }

        protected override string TempTableName
        {
            get { return "#user"; }
        }

        protected override string UpdateProc
        {
            get { return "ALRAREL_USERS_UPDATE"; }
        }


        public UserProcessor(string url, string sessionFolder)
            : base(url, sessionFolder)
        {
        }
    }
}
