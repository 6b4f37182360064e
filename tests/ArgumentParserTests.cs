/*
 * Tests ArgumentParser.Parse with options whose handlers append "name=value" to one list, so each
 * test can check which handlers ran, in what order and with which value. The tests cover the
 * default order and AsPassed order, inputs that are unknown or missing, keys from OtherOptions,
 * the AlwaysEvaluateKeylessOption switch, and leaving early through OptionsExitException. They
 * also check that duplicate keys or shared Option instances are rejected, and that examples are
 * kept in order.
 */
namespace Sofa.CliArguments.Tests;

public class ArgumentParserTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so this list starts empty every time.
    /// </summary>
    private readonly List<string> handlerCalls = new();

    /// <summary>
    /// With no keys the option is keyless and takes the plain words; each call records the name and
    /// the Value it received.
    /// </summary>
    private Option RecordingOption(string name, params string[] keys)
    {
        return new Option
        {
            OptionKeys = keys.Length == 0 ? OptionKeys.Keyless : new(keys),
            OnOption = onOptionArgs => handlerCalls.Add(name + "=" + onOptionArgs.Value)
        };
    }

    private static ParseResult Parse(ArgumentParser parser, Options options, params string[] args)
    {
        return parser.Parse(new Arguments { AsArray = args }, options);
    }

    [Fact]
    public void Parse_GivesKeylessAndKeyedValuesToHandlers_InDefinedOrder()
    {
        Option files = RecordingOption("files");
        Option output = RecordingOption("output", "-o", "--output");
        Option verbose = RecordingOption("verbose", "-v");
        verbose.OptionHelp = "Verbose.";
        OnOptionArgs? verboseArgs = null;
        // The += adds a second handler, and both run, so the recorded call and the captured
        // arguments come from the same invocation.
        verbose.OnOption += onOptionArgs => verboseArgs = onOptionArgs;
        Options options = new() { files, output, verbose };

        ParseResult result = Parse(new(), options, "a.txt", "b c.txt", "-v", "--output", "out.txt");

        // By default handlers run in the order the options were added. Keyless words are joined
        // with a space, and "b c.txt" is quoted again. A key without a parameter gets an empty
        // Value.
        Assert.Equal(new[] { "files=a.txt \"b c.txt\"", "output=out.txt", "verbose=" }, handlerCalls);
        // OptionsChosen follows the command line instead: files, then -v, then --output.
        Assert.Equal(new[] { files, verbose, output }, result.OptionsChosen);
        Assert.NotNull(verboseArgs);
        Assert.Equal("", verboseArgs.Value);
        Assert.Equal(new[] { files, verbose, output }, verboseArgs.OptionsChosen);
        Assert.Equal(options.GetHelp(), verboseArgs.OptionHelp);
    }

    [Fact]
    public void Parse_AsPassed_RunsHandlersInCommandLineOrder_AndRepeatedKeyTwice()
    {
        Options options = new() { RecordingOption("output", "-o"), RecordingOption("verbose", "-v") };

        // With AsPassed, handlers follow the command line, so "-v" given twice calls its handler
        // twice.
        Parse(new() { OptionOrder = OptionOrder.AsPassed }, options, "-v", "-o", "x", "-v");

        Assert.Equal(new[] { "verbose=", "output=x", "verbose=" }, handlerCalls);
    }

    [Theory]
    [InlineData("Option '-x' unknown", "-v", "-x")]
    [InlineData("Empty option string not allowed")]
    [InlineData("Keyless option (option without option key like -i) not allowed", "a.txt", "-v")]
    public void Parse_UnknownInput_ThrowsOptionsExceptionByDefault(string message, params string[] args)
    {
        Options options = new() { RecordingOption("verbose", "-v") };

        OptionsException exception = Assert.Throws<OptionsException>(() => Parse(new(), options, args));

        Assert.Equal(message, exception.Message);
        Assert.Empty(handlerCalls);
    }

    [Fact]
    public void Parse_UnknownInputSwitchedOff_IsSkipped()
    {
        Options options = new() { RecordingOption("verbose", "-v") };
        ArgumentParser parser = new() { ExceptionOnUnknownOption = false };

        // With the switch off, an empty argument list does not throw, and "a.txt" and "-x 1" are
        // skipped.
        Parse(parser, options);
        ParseResult result = Parse(parser, options, "a.txt", "-x", "1", "-v");

        Assert.Equal(new[] { "verbose=" }, handlerCalls);
        Assert.Single(result.OptionsChosen);
    }

    [Fact]
    public void Parse_KeyOfOtherOptions_IsAcceptedButItsHandlerNeverRuns()
    {
        Options options = new() { RecordingOption("verbose", "-v") };
        // A key from OtherOptions is consumed together with its parameter, but it is left out of
        // OptionsChosen and its handler is not called.
        ArgumentParser parser = new() { OtherOptions = new[] { RecordingOption("other", "--other") } };

        ParseResult result = Parse(parser, options, "--other", "1", "-v");

        Assert.Equal(new[] { "verbose=" }, handlerCalls);
        Assert.Single(result.OptionsChosen);
    }

    [Fact]
    public void Parse_AlwaysEvaluateKeylessOption_RunsKeylessHandlerWithEmptyValue()
    {
        Options options = new() { RecordingOption("files"), RecordingOption("verbose", "-v") };

        Parse(new(), options, "-v");
        // Without the switch, the keyless handler runs only when plain words are present. With it,
        // the handler runs with "" and in its defined place, before -v.
        Parse(new() { AlwaysEvaluateKeylessOption = true }, options, "-v");

        Assert.Equal(new[] { "verbose=", "files=", "verbose=" }, handlerCalls);
    }

    [Fact]
    public void Parse_OptionsExitExceptionFromHandler_LeavesParseBeforeLaterHandlers()
    {
        Option help = new() { OptionKeys = new("-h"), OnOption = _ => throw new OptionsExitException() };
        Options options = new() { help, RecordingOption("verbose", "-v") };

        // -h is defined first, so under the default order it throws before the -v handler runs,
        // even though -v comes first on the command line.
        Assert.Throws<OptionsExitException>(() => Parse(new(), options, "-v", "-h"));

        Assert.Empty(handlerCalls);
    }

    [Fact]
    public void OptionSet_RepeatedKeysAndSharedOptions_ThrowArgumentException()
    {
        Options options = new() { RecordingOption("verbose", "-v", "--verbose") };
        Option shared = RecordingOption("output", "-o");
        options.Add(shared);
        ArgumentParser parser = new() { OtherOptions = new[] { RecordingOption("other", "--verbose") } };

        // A key already used in the set, one Option instance in two sets, and an OtherOptions key
        // that clashes with the set are each rejected. The last of these is only checked at Parse,
        // before any handler runs.
        Assert.Throws<ArgumentException>(() => options.Add(RecordingOption("again", "-x", "-v")));
        Assert.Throws<ArgumentException>(() => new Options().Add(shared));
        Assert.Throws<ArgumentException>(() => Parse(parser, options, "-o", "1"));
        Assert.Empty(handlerCalls);
    }

    [Fact]
    public void Options_ExamplesAddedInTwoCalls_AreReadBackInOrder()
    {
        Options options = new();

        options.AddExamples("a.txt -v", "-h");
        options.AddExamples("a.txt -o out.txt");

        Assert.Equal(new[] { "a.txt -v", "-h", "a.txt -o out.txt" }, options.Examples);
    }
}
