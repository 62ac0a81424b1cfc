/*
 * Adapter over a circuit node that exposes its module and connection children as lists. Validation
 * collects the results of the modules that support it.
 */
using System.Linq;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Validation;
using Home.Plugin;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// Modules and the connections between them.
/// </summary>
public class Circuit : DomNodeAdapter
{
    public DomNodeListAdapter<Module> Modules { get; private set; }

    public DomNodeListAdapter<Connection> Connections { get; private set; }

    protected override void OnNodeSet()
    {
        // The lists wrap the node's children, so adding or removing through them changes the
        // document.
        Modules = new DomNodeListAdapter<Module>(DomNode, Schema.circuitType.moduleChild);
        Connections = new DomNodeListAdapter<Connection>(DomNode, Schema.circuitType.connectionChild);
    }

    public PluginResult Validate()
    {
        PluginResult result = null;
        foreach (IValidatable module in Modules.Select(m => m.As<IValidatable>()).Where(m => m != null))
        {
            PluginResult moduleResult = module.Validate();
            // The first result becomes the collector and later non-null results merge into it. The
            // total stays null if no module reports anything.
            if (result == null)
                result = moduleResult;
            else if (moduleResult != null)
                result.AddResult(moduleResult);
        }
        return result;
    }
}
