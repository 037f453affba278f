/*
 * Holds one store row as a mutable object with two int ids, a long store id and a name, each
 * property tagged through DataProperty with an upper-case name. There is no constructor, so the
 * fields stay zero or null until set.
 */
using ralraRex.MetaData.Server;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Data.SqlClient;

namespace ralraRex.UpdateServer.Tasks.Export1C {
    public class Store {

        private int id;
        private int pid;
        private long id_store;
        private string description;

        [DataProperty("ID")]
        public int Id {
            get { return id; }
            set { id = value; }
        }

        [DataProperty("PID")]
        public int Pid {
            get { return pid; }
            set { pid = value; }
        }

        [DataProperty("ID_STORE")]
        public long IdStore {
            get { return id_store; }
            set { id_store = value; }
        }

        /// <summary>
        /// The tag is NAME, while the property is called Description.
        /// </summary>
        [DataProperty("NAME")]
        public string Description {
            get { return description; }
            set { description = value; }
        }

    }
}
