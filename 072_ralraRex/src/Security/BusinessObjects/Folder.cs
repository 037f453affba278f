/*
 * Serializable record of one folder: its id, parent id, name and a rights-inheritance flag. Each
 * value is exposed as an uppercase property over a protected field, and the DisplayNameEx
 * attributes give the captions.
 */
using System;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Каталог (таб. FOLDER): папка документов и справочников, в которой действуют права ролей.
	/// </summary>
	[Serializable]
	[DisplayNameEx("Каталог")]
	public class Folder : BusinessObject
	{
		protected long idFolder;
		/// <summary>
		/// The parent is held only as an id. Nothing here checks that it exists or that folders do
		/// not form a cycle.
		/// </summary>
		protected long idParentFolder;
		protected string name;
		protected bool inherited;

		public Folder()
		{
		}

		[DisplayNameEx("#")]
		public long ID_FOLDER { get { return idFolder; } set { idFolder = value; } }

		[DisplayNameEx("Родительский каталог")]
		public long ID_PARENT_FOLDER { get { return idParentFolder; } set { idParentFolder = value; } }

		[DisplayNameEx("Название")]
		public string NAME { get { return name; } set { name = value; } }

		[DisplayNameEx("Наследует права")]
		public bool INHERITED { get { return inherited; } set { inherited = value; } }
	}
}
