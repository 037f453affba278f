namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Действия над формой плагина, на которые раздаются права помимо действий таблиц.
    /// </summary>
    public enum EventPermission
    {
        [EnumValue("2f205815-d00d-4f73-90ac-1051a76e7c2a")]
        [EnumDescription("Открытие формы")]
        Open
    }
}
