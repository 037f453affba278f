using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Регистратор выбытия (РВ) МДЛП: адрес и учётные данные для подключения.
	/// </summary>
	[Serializable]
	public class REGISTRATOR_OF_DISPOSAL : BusinessObject
	{
		#region Private fields
		private long id_registrator_of_disposal;
		private string server;
		private int port;
		private string login;
		private string password;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_REGISTRATOR_OF_DISPOSAL
		/// </summary>
		[TableKeyField()]
		public long ID_REGISTRATOR_OF_DISPOSAL
		{
			get { return id_registrator_of_disposal; }
			set { id_registrator_of_disposal = value; }
		}

		/// <summary>
		/// SERVER
		/// </summary>
		[TableField()]
		public string SERVER
		{
			get { return server; }
			set { server = value; }
		}

		/// <summary>
		/// PORT
		/// </summary>
		[TableField()]
		public int PORT
		{
			get { return port; }
			set { port = value; }
		}

		/// <summary>
		/// LOGIN
		/// </summary>
		[TableField()]
		public string LOGIN
		{
			get { return login; }
			set { login = value; }
		}

		/// <summary>
		/// PASSWORD
		/// </summary>
		[TableField()]
		public string PASSWORD
		{
			get { return password; }
			set { password = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_REGISTRATOR_OF_DISPOSAL", ID_REGISTRATOR_OF_DISPOSAL);
			Utils.AddNode(root, "SERVER", SERVER);
			Utils.AddNode(root, "PORT", PORT);
			Utils.AddNode(root, "LOGIN", LOGIN);
			Utils.AddNode(root, "PASSWORD", PASSWORD);
		}
	}
}
