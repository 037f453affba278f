namespace ralraRex.CommonEx.DbfUpload
{
    /// <summary>
    /// Помещает готовый DBF-файл в конечную точку под заданным именем (файл с тем же именем
    /// заменяется).
    /// </summary>
    public interface IDbfFileReplacer
    {
        void Replace(string localFile, string fileName);
    }
}
