using System;

namespace ralraRex.Common.Data
{
	/// <summary>
	/// Example: databasename.dbo.objectname
	/// </summary>
	public class DBObjectName
	{
		private string _serverName;
		private string _object_name;
        private string _databaseName;
        private string _schema = "dbo";

		public DBObjectName(string name)
		{
            Name = name;
		}

        /// <summary>
        /// Имя базы данных
        /// </summary>
        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

		/// <summary>
		/// Имя сервера
		/// </summary>
		public string ServerName
		{
			get { return _serverName; }
			set { _serverName = value; }
		}

		/// <summary>
		/// Имя объекта вида app или "app"
		/// </summary>
		public string ObjectName
		{
			get { return _object_name; }
		}

        /// <summary>
        /// Уникальное имя объекта т.е. [app]
        /// </summary>
        public string UniObjectName
        {
            get { return "[" + _object_name + "]"; }
        }

        /// <summary>
        /// Уникальное полное имя объекта т.е. databasename.dbo.[app]
        /// </summary>
        public string UniName
        {
            get 
            {
                // Server is included only when database is set; a server name with no database is
                // left out.
                if (_databaseName == null)
                    return _schema + "." + UniObjectName;

                if (_serverName == null)
                    return _databaseName + "."+_schema+"." + UniObjectName;

                return _serverName + "." + _databaseName + "." + _schema + "."+ UniObjectName;
            }
        }

		/// <summary>
        /// Полное имя объекта вида databasename.dbo.app
		/// </summary>
		public string Name
		{
			get 
            {
                if (_databaseName == null)
                    return _schema + "." + _object_name;

				if (_serverName == null)
                    return _databaseName + "."+_schema+"." + _object_name;

                return _serverName + "." + _databaseName + "."+ _schema +"." + _object_name;
			}
			set
			{
				// Parts are filled from the right: "a.b" sets schema "a" and object "b"; a single
				// part keeps the "dbo" default. Parts beyond four are ignored, and missing parts
				// keep their earlier values.
				string[] tmp = value.Split('.');
				int i = tmp.Length;

				if (--i > -1)
					_object_name = tmp[i];

				if (--i > -1)
					_schema = tmp[i];

                if (--i > -1)
                    _databaseName = tmp[i];
				
				if (--i > -1)
					_serverName = tmp[i];
			}
		}
	}
}
