namespace ralraRex.CommonEx.Base.Validation
{
	/// <summary>
	/// What a run of an item's checks covers: one field of the row (ValidationArgs.FieldName
	/// names it), or the whole row. The documents name the two levels in several ways; each name
	/// below stands for one of them.
	/// </summary>
	public enum ValidationLevel
	{
		/// <summary>One field of the row, the one ValidationArgs.FieldName names.</summary>
		Field = 0,
		FIELD = Field,
		Cell = Field,
		GridCell = Field,
		OnField = Field,
		Property = Field,
		SpecifiedField = Field,
		Element = Field,
		Current = Field,
		Item = Field,
		ItemEdit = Field,
		Low = Field,
		Deep = Field,
		Error = Field,
		ERROR = Field,

		/// <summary>The whole row.</summary>
		Row = 1,
		ROW = Row,
		RecordLevel = Row,
		WholeRow = Row,
		AllFields = Row,
		GridItem = Row,
		OnItem = Row,
		ItemObject = Row,
		Document = Row,
		Summary = Row,
		Table = Row,
		View = Row,
		Save = Row,
		Medium = Row,
		Shallow = Row,
		Warning = Row,
		WARNING = Row
	}
}
