using System.Collections.Generic;

namespace Home.Editors.RepertoireEditor.Helpers;

/// <summary>
/// Gives names that it has not given before.
/// </summary>
public class UniqueNameHelper
{
    public static readonly UniqueNameHelper Namer = new UniqueNameHelper();

    private readonly HashSet<string> m_used = new HashSet<string>();

    public string Name(string name)
    {
        string unique = name;
        for (int i = 1; !m_used.Add(unique); i++)
            unique = name + i;
        return unique;
    }
}
