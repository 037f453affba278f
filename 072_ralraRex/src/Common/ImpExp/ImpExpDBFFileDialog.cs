namespace ralraRex.Common.ImpExp
{
	/// <summary>
	/// Класс диалога для загрузки файлов разных типов с учетом dbf
	/// </summary>
	public class ImpExpDBFFileDialog : ImpExpFileDialogsBase
	{
		#region Конструкторы
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="pType"></param>
		public ImpExpDBFFileDialog(EFileDialogsType pType) : base(pType) { }
		#endregion

		#region Свойства
		/// <summary>
		/// Определяем маску на файлы загружаемые для dbf
		/// </summary>
		public sealed override string FileFilter
		{
			get
			{
				// The DBF entry comes first, so it is the default filter, followed by "all files".
				return "Файлы dbf (*.dbf)|*.dbf|" + base.FileFilter;
			}
		}
		#endregion
	}
}
