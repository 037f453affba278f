namespace ralraRex.Kiz.Processes.EfApiProcess
{
    using ralraRex.Kiz.Extensions.Bases;

    /// <summary>
    /// Контейнер служб, переданный программой сервиса (см. <see cref="GTINEfApiService"/>).
    /// </summary>
    public static class Resolver
    {
        private static IResolver _resolver;

        public static void SetResolver(IResolver resolver)
        {
            _resolver = resolver;
        }

        public static T Resolve<T>()
        {
            return _resolver.Resolve<T>();
        }
    }
}
