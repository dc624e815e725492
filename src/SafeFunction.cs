/*
 * Runs an action on a value only when it is not null.
 */
namespace SapCallService;

internal static class SafeFunction
{
    internal static void Let<T>(this T input, Action<T> action)
    {
        if (input == null) return;

        action(input);
    }
}
