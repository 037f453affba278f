namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Признак сущности, передаваемой репликацией 2 (через очереди RabbitMQ).
    /// Получатель обрабатывает только сообщения типов, реализующих этот интерфейс.
    /// </summary>
    public interface IBaseRepl2Entity
    {
    }
}
