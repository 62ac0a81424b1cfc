using System.Collections.Generic;

namespace Home.Plugin;

/// <summary>
/// The messages a check reports.
/// </summary>
public class PluginResult
{
    public enum PluginLevel
    {
        Error
    }

    public List<PluginMessage> Fatals { get; } = new List<PluginMessage>();

    public void AddResult(PluginResult result)
    {
        Fatals.AddRange(result.Fatals);
    }
}
