/*
 * Numbers file dialog kinds and import/export formats; several dialog names are aliases, for
 * example OpenFile and fdtOpenFile both equal 1.
 */
namespace ralraRex.Common.ImpExp
{
	public enum EFileDialogsType
	{
		Empty = 0,
		OpenFileDialog = 1,
		OpenFile = OpenFileDialog,
		SaveFileDialog = 2,
		OpenFolderDialog = 3,
		OpenFileAndCheckExistDialog = 4,

		// Синонимы (префикс fdt).
		fdtOpenFile = OpenFileDialog,
		fdtSaveFile = SaveFileDialog,
		fdtOpenFileAndCheckExist = OpenFileAndCheckExistDialog
	}

	public enum EImpExpTypeProvider
	{
		Empty = 0,
		XML = 1,
		DBF = 2,
		TXT = 3,
		CSV_D = 4,
		CSV_F = 5
	}
}
