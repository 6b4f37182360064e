/*
 * Helpers for joining strings, plus a hash derived from string content.
 */
using System.Security.Cryptography;
using System.Text;

namespace Sofa.CliArguments.Util;

public static class StringExtensions
{
    public static string NewLineDelimitedString(this IEnumerable<string>? values) =>
        values.DelimitedString(Environment.NewLine);

    public static string CommaDelimitedString(this IEnumerable<string>? values) => values.DelimitedString(", ");

    public static string? DelimitedString(this IEnumerable<string>? values, string delimiter)
    {
        // A null sequence gives null, not an empty string.
        if (values == null) return null;
        else return string.Join(delimiter, values);
    }

    /// <summary>
    /// Unlike string.GetHashCode, which .NET randomizes per process, this takes the first four
    /// bytes of the MD5 digest of the UTF-8 text in machine byte order, so equal strings hash alike
    /// across runs.
    /// </summary>
    public static int GetConstantHashCode(this string s)
    {
        using var md5Hash = MD5.Create();
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(s));

        return BitConverter.ToInt32(data, 0);
    }
}
