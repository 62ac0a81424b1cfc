using Home.Plugin;

namespace Home.Editors.RepertoireEditor.Validation;

/// <summary>
/// A node that checks itself; null when it has nothing to report.
/// </summary>
public interface IValidatable
{
    PluginResult Validate();
}
