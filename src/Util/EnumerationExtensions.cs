/*
 * LINQ helpers that wrap one item as a sequence, or filter out nulls and empty or whitespace-only
 * strings; items of other types are dropped only when they are null.
 */
namespace Sofa.CliArguments.Util;

internal static class EnumerationExtensions
{
    public static IEnumerable<T> OneItemEnum<T>(this T item)
    {
        yield return item;
    }

    public static IEnumerable<T> NotEmpty<T>(this IEnumerable<T> items) => items.Where(item => !IsNullOrEmpty(item));

    private static bool IsNullOrEmpty(object? obj) => obj is string str ? string.IsNullOrEmpty(str) : obj == null;

    public static IEnumerable<T> NotWhiteSpace<T>(this IEnumerable<T> items) => items.Where(item => !IsNullOrWhiteSpace(item));

    private static bool IsNullOrWhiteSpace(object? obj) => obj is string str ? string.IsNullOrWhiteSpace(str) : obj == null;
}
