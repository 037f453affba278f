/*
 * Maintains the list of instance names the user added, stored as one ';'-separated app setting.
 * Get, Add and Delete each reread that setting, Add and Delete write the whole list back, and
 * Reset stores an empty string.
 */
using System;
using System.Collections.Generic;
using ralraRex.Hosts;

namespace ralraRex.BackupAgent {
    public class UserDefinedSqlServerInstances {
        private const string KeyName = "UserDefinedInstanceNames";
        private const string InstanceSeparator = ";";

        private readonly IAppSettings _manager;

        public UserDefinedSqlServerInstances( IAppSettings manager ) {
            _manager = manager;
        }

        /// <summary>
        /// Keeps the first of each group of names that are equal ignoring case, or that
        /// SqlServerInstance.IsDefaultInstance reports both as default, and drops null or empty
        /// entries. The order stays, so "A;b;a" becomes A, b.
        /// </summary>
        private static string[] RemoveDuplicatesIgnoreCase( string[] original ) {
            var list = new List<string>( original.Length );
            foreach ( string s in original ) {
                string dupl = null;
                if ( !string.IsNullOrEmpty( s ) ) {
                    foreach ( string e in list ) {
                        if ( e.Equals( s, StringComparison.InvariantCultureIgnoreCase )
                             || ( SqlServerInstance.IsDefaultInstance( e ) && SqlServerInstance.IsDefaultInstance( s ) ) ) {
                            dupl = s;
                            break;
                        }
                    }
                    if ( dupl == null )
                        list.Add( s );
                }
            }
            return list.ToArray();
        }

        public string[] Get() {
            string raw = _manager.GetValue( KeyName );
            // A missing setting reads as empty and gives an empty array; RemoveEmptyEntries drops
            // gaps such as the one in "A;;B".
            var instancesRaw = ( raw ?? string.Empty ).Split(
                new[] { InstanceSeparator }, StringSplitOptions.RemoveEmptyEntries );
            return RemoveDuplicatesIgnoreCase( instancesRaw );
        }

        public void Add( string instanceName ) {
            if ( string.IsNullOrEmpty( instanceName ) )
                return;
            string raw = _manager.GetValue( KeyName );
            var list = new List<string>( ( raw ?? string.Empty ).Split(
                new[] { InstanceSeparator }, StringSplitOptions.RemoveEmptyEntries ) );
            // The new name goes last, so deduplication keeps the spelling already stored: with
            // "A;b" saved, Add("B") still saves "A;b".
            list.Add( instanceName );
            string newRaw = string.Join( InstanceSeparator,
                RemoveDuplicatesIgnoreCase( list.ToArray() ) );
            _manager.SetValue( KeyName, newRaw );
        }

        public void Delete( string instanceName ) {
            if ( string.IsNullOrEmpty( instanceName ) )
                return;
            string raw = _manager.GetValue( KeyName );
            var list = new List<string>( ( raw ?? string.Empty ).Split(
                new[] { InstanceSeparator }, StringSplitOptions.RemoveEmptyEntries ) );
            // Matching is by lowercased name and removes every entry that matches; the remaining
            // entries are written back as they were.
            list.RemoveAll( userInstance => userInstance.ToLower().Equals( instanceName.ToLower() ) );
            string newRaw = string.Join( InstanceSeparator, list.ToArray() );
            _manager.SetValue( KeyName, newRaw );
        }

        public void Reset() {
            _manager.SetValue( KeyName, string.Empty );
        }
    }
}
