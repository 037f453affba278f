namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Пользователь, найденный по хешу пароля
    /// </summary>
    public class ApiUser
    {
        public string Name { get; set; }
    }
}
