using System.Threading.Tasks;

namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Вспомогательные методы задач.
    /// </summary>
    public static class TaskEx
    {
        /// <summary>Завершенная задача с результатом.</summary>
        public static Task<T> FromResult<T>(T result)
        {
            return Task.FromResult(result);
        }
    }
}
