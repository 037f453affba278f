namespace ralraRex.Interfaces
{
	/// <summary>
	/// What an edit form opens for. The forms name the modes in several ways; each name below
	/// stands for one of the modes.
	/// </summary>
	public enum EEditMode
	{
		None = 0,

		/// <summary>A new item.</summary>
		Insert = 1,
		Add = Insert,
		ADD = Insert,
		INSERT = Insert,
		emAdd = Insert,
		emInsert = Insert,
		dmAdd = Insert,
		EM_ADD = Insert,
		eemAdd = Insert,

		/// <summary>An existing item.</summary>
		Edit = 2,
		EDIT = Edit,
		Update = Edit,
		UPDATE = Edit,
		emEdit = Edit,
		dmEdit = Edit,
		EM_EDIT = Edit,
		eemEditFromAbove = Edit,

		/// <summary>A new item made from an existing one.</summary>
		Copy = 3,
		COPY = Copy,
		COPY_RECORD = Copy,
		emCopy = Copy,
		dmCreateCopy = Copy,
		EM_CLONE = Copy,

		/// <summary>An item shown read-only.</summary>
		View = 4,
		VIEW = View,
		Details = View,
		emView = View,

		/// <summary>An item to delete.</summary>
		Delete = 5,
		DELETE = Delete,

		/// <summary>A query that has been run.</summary>
		Executed = 10
	}
}
