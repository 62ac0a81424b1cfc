/*
 * Sub-circuit node types. Each of their nodes holds one sub-circuit child, created by Synchronize
 * with a unique name. If the type registered a root, the child also gets a root module inside it.
 * Validate delegates to that sub-circuit.
 */
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Plugin;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// Node type whose nodes each hold a sub-circuit.
/// </summary>
public abstract class SubCircuitModuleType : ModuleType
{
    private DomNodeType m_rootType;
    private string m_rootName;

    protected SubCircuitModuleType(string typeName, string name, string description, PaletteCategory category)
        : base(typeName, name, description, category)
    {
    }

    protected override DomNodeType BaseType
    {
        get { return Schema.subCircuitModuleType.Type; }
    }

    /// <summary>
    /// Must be called on the registering instance, because DefineSubcircuit reads the root from
    /// there.
    /// </summary>
    protected void RegisterRoot(DomNodeType rootType, string rootName)
    {
        m_rootType = rootType;
        m_rootName = rootName;
    }

    public virtual SubCircuit DefineSubcircuit()
    {
        SubCircuit circuit = new DomNode(Schema.subCircuitType.Type).As<SubCircuit>();
        // Named after the adapter's class, with a number when taken. For example, a second
        // EmoteRegionSubCircuit gets "EmoteRegionSubCircuit1".
        circuit.Name = UniqueNameHelper.Namer.Name(GetType().Name);

        // The instance that registered the type holds its root.
        SubCircuitModuleType registered = (SubCircuitModuleType)DomNode.Type.GetTag<ModuleType>();
        if (registered.m_rootType != null)
        {
            ModuleType root = Create(registered.m_rootType, registered.m_rootName);
            circuit.Modules.Add(root);
            circuit.Root = root;
        }
        return circuit;
    }

    public SubCircuit GetSubCircuit()
    {
        // Null until Synchronize has set the child.
        return DomNode.GetChild(Schema.subCircuitModuleType.subCircuitChild)?.As<SubCircuit>();
    }

    public override void Synchronize()
    {
        // Creates the sub-circuit only once, so repeated calls keep the existing contents.
        if (GetSubCircuit() == null)
            DomNode.SetChild(Schema.subCircuitModuleType.subCircuitChild, DefineSubcircuit().DomNode);
    }

    public override PluginResult Validate()
    {
        return GetSubCircuit().Validate();
    }
}
