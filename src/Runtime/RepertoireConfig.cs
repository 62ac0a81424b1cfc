/*
 * Gives one shared settings object. Registers is read anew on each access from the Registers app
 * setting and split at commas, so "a, b" keeps the space in " b".
 */
using System.Configuration;

namespace Home.Editors.RepertoireEditor.Runtime;

/// <summary>
/// The repertoire's settings.
/// </summary>
public class RepertoireConfig
{
    private static readonly RepertoireConfig s_instance = new RepertoireConfig();

    public static RepertoireConfig GetInstance()
    {
        return s_instance;
    }

    public string[] Registers
    {
        get { return ConfigurationManager.AppSettings["Registers"].Split(','); }
    }
}
