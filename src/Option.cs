/*
 * Describes one option: its keys, its help texts, its callback, and the number Options assigns to
 * fix definition order.
 */
using Sofa.CliArguments.Util;

namespace Sofa.CliArguments;

public class Option
{
    public string? ParametersHelp { get; set; }

    public string? OptionHelp { get; set; }

    public OptionKeys OptionKeys { get; set; } = OptionKeys.Keyless;

    public string OptionKeysParametersHelp => $"{OptionKeys} {ParametersHelp}".Trim();

    public string FullOptionHelp => new[] { OptionKeysParametersHelp, OptionHelp?.Trim() }.NotEmpty().DelimitedString(": ");

    public Action<OnOptionArgs> OnOption { get; set; } = _ => { };

    /// <summary>
    /// The value -1 marks an option that has not been added yet; Options rejects any other value on
    /// Add.
    /// </summary>
    public int OptionNo { get; set; } = -1;

    public override string ToString()
    {
        return OptionKeys.ToString();
    }
}
