namespace ralraRex.ChainStock
{
    /// <summary>
    /// Пользователь, найденный по хэш-коду пароля.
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
