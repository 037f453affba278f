/*
 * Declares a delegate type for parameterless callbacks that return a string.
 */
namespace ReplicationLib
{
    public delegate string StringValueDelegate();
}
