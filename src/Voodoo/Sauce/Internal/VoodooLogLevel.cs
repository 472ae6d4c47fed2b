/*
 * Three log levels, ERROR first at value 0, then WARNING, DEBUG.
 */
namespace Voodoo.Sauce.Internal
{
    public enum VoodooLogLevel
    {
        ERROR,
        WARNING,
        DEBUG
    }
}
