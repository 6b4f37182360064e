/*
 * Tests the helpers behind argument handling: Arguments converting between one command-line string
 * and an array of words, joining values with delimiters, a string hash that does not change
 * between runs, and how StringItem prints quoted text.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments.Tests;

public class ArgumentsTests
{
    [Fact]
    public void Arguments_ConvertBetweenStringAndArrayWithDoubleQuotes()
    {
        Arguments arguments = new() { AsString = "a  \"b c\" d\"e f\"" };

        // Runs of spaces count as one separator, quotes group words, and a quote inside a word
        // joins onto it, so d"e f" becomes "de f".
        Assert.Equal(new[] { "a", "b c", "de f" }, arguments.AsArray);
        // Turning it back quotes the two items that contain a space and leaves "a" bare.
        Assert.Equal("a \"b c\" \"de f\"", arguments.AsString);
        Assert.Empty(new Arguments { AsString = null! }.AsArray);
    }

    [Fact]
    public void DelimitedStrings_JoinValues_AndNullStaysNull()
    {
        string[] values = { "a", "b" };

        Assert.Equal("a, b", values.CommaDelimitedString());
        Assert.Equal("a" + Environment.NewLine + "b", values.NewLineDelimitedString());
        Assert.Equal("a|b", values.DelimitedString("|"));
        Assert.Null(((string[]?)null).DelimitedString("|"));
    }

    [Fact]
    public void GetConstantHashCode_IsOneFixedNumberForOneText()
    {
        // Unlike string.GetHashCode, which .NET randomizes per process, this value is fixed, so
        // the test pins it.
        Assert.Equal(-1739587184, "abc".GetConstantHashCode());
        Assert.NotEqual("abc".GetConstantHashCode(), "abd".GetConstantHashCode());
    }

    [Fact]
    public void StringItem_QuotesOnlyWhenDoubleQuoted()
    {
        Assert.Equal("\"a b\"", new StringItem("a b", true).ToString());
        Assert.Equal("a b", new StringItem("a b", false).ToString());
    }
}
