/*
 * Builds a small command line from four options, parses the process arguments with them and turns
 * the outcome into an exit code. One option has no keys and collects the plain words, such as file
 * names. The -h handler prints the combined help and the stored examples, then throws
 * OptionsExitException to stop parsing. Main returns 0 after a normal parse or a help request. It
 * returns 1 and writes the message to standard error when parsing fails.
 */
namespace Sofa.CliArguments.Example;

public static class Program
{
    public static int Main(string[] args)
    {
        Options options = new();
        // Without OptionKeys this option receives the words that no key introduces, joined into
        // one Value string.
        options.Add(new Option
        {
            ParametersHelp = "<files>",
            OptionHelp = "Files to read.",
            OnOption = onOptionArgs => Console.WriteLine("Files: " + onOptionArgs.Value)
        });
        options.Add(new Option
        {
            OptionKeys = new("-v", "--verbose"),
            OptionHelp = "Print more.",
            OnOption = _ => Console.WriteLine("Verbose: on")
        });
        options.Add(new Option
        {
            OptionKeys = new("-o", "--output"),
            ParametersHelp = "<file>",
            OptionHelp = "File to write.",
            OnOption = onOptionArgs => Console.WriteLine("Output: " + onOptionArgs.Value)
        });
        options.Add(new Option
        {
            OptionKeys = new("-h", "--help"),
            OptionHelp = "Show this help.",
            OnOption = onOptionArgs =>
            {
                // OptionHelp carries the help text for the whole set, the same text
                // Options.GetHelp() returns.
                Console.WriteLine(onOptionArgs.OptionHelp);
                Console.WriteLine();
                Console.WriteLine("Examples:");
                // options.Examples is read only when the handler runs, so the AddExamples calls
                // below are already in place by then.
                foreach (string example in options.Examples)
                {
                    Console.WriteLine("  " + example);
                }
                // Throwing here stops any later handler from running; Main catches it and returns
                // 0.
                throw new OptionsExitException();
            }
        });
        options.AddExamples("a.txt \"b c.txt\" -o out.txt -v");
        options.AddExamples("a.txt --output out.txt", "-h");

        try
        {
            new ArgumentParser().Parse(new Arguments { AsArray = args }, options);
            return 0;
        }
        catch (OptionsExitException)
        {
            return 0;
        }
        catch (OptionsException exception)
        {
            Console.Error.WriteLine(exception.Message);
            return 1;
        }
    }
}
