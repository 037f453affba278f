namespace ralraRex.EShop.Core.Models.Messages
{
    /// <summary>
    /// Вид содержимого строки dbo.MessageBlobs (колонка BlobType): полезная нагрузка сообщения
    /// хранится как JSON в UTF-8.
    /// </summary>
    public enum BlobTypeEnum
    {
        Json = 1,
    }
}
