/*
 * Holds a user's name, assigned only by the constructor.
 */
namespace ralraRex.Export
{
    public class User
    {
        public string Name { get; private set; }

        public User(string name)
        {
            // Stored unchecked, so a null name is kept.
            Name = name;
        }
    }
}
