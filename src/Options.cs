/*
 * An ordered collection of options that indexes their keys and numbers them 0, 1, 2 in the order
 * they are added. That number drives definition-order evaluation, and enumeration follows the same
 * order. It also stores usage examples as plain strings.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Sofa.CliArguments;

public class Options : IEnumerable<Option>
{
    public void Add(IEnumerable<Option> options)
    {
        foreach (Option option in options)
        {
            Add(option);
        }
    }

    public void Add(Option option)
    {
        options.Add(option);
        optionKeysList.Add(option);
        AssignOptionNo(option);
    }

    private void AssignOptionNo(Option option)
    {
        // An option that is already numbered, such as one added to another Options, is rejected;
        // adding the same instance here again usually fails earlier on its duplicate keys.
        if (option.OptionNo != -1)
        {
            throw new ArgumentException("Cannot assign option number. Did you add option twice to options?");
        }

        option.OptionNo = nextOptionNo++;
    }

    private readonly List<Option> options = new();
    private readonly OptionKeysList optionKeysList = new();
    private readonly List<string> examples = new();

    public IEnumerable<string> Examples => examples.AsReadOnly();

    private int nextOptionNo = 0;

    public IEnumerator<Option> GetEnumerator()
    {
        return options.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    [return: MaybeNull]
    internal Option OptionForKey(string key)
    {
        // Returns null for an unknown key rather than letting the indexer throw.
        return optionKeysList.ContainsKey(key) ? optionKeysList[key] : null;
    }

    public void AddExamples(params string[] examples)
    {
        foreach (string example in examples)
        {
            this.examples.Add(example);
        }
    }
}
