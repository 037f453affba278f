namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Объект, который перед сохранением приводится к согласованному виду.
    /// </summary>
    public interface INormalizable
    {
        void Normalize();
    }
}
