namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Пользователь сервиса, найденный по хэш-коду пароля.
    /// </summary>
    public class User
    {
        public User(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
