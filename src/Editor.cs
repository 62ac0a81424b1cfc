/*
 * Palette client for the repertoire editor. The constructor builds the schema, registers each node
 * type with the palette, and creates an empty document circuit. The palette then calls GetInfo to
 * label its items and Convert to turn a chosen item into a new node. Validate checks the document.
 */
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire;
using Home.Editors.RepertoireEditor.Repertoire.Modules;
using Home.Editors.RepertoireEditor.Repertoire.SubCircuits;
using Home.Plugin;

namespace Home.Editors.RepertoireEditor;

/// <summary>
/// The palette client: registers the node types, makes nodes, holds and validates the document.
/// </summary>
public class Editor : IPaletteClient
{
    private readonly IPaletteService m_paletteService;

    public Editor(IPaletteService paletteService)
    {
        m_paletteService = paletteService;
        // The schema must exist before any type is registered, since every registered type derives
        // from its base node types.
        Schema.Initialize();

        Register<BlendAnimationListModule>();
        Register<EmoteRegionModule>();
        // The list roots come before the sub-circuits that register them as roots.
        Register<EmoteContextListModule>();
        Register<EmoteContextSubCircuit>();
        Register<EmoteContextListSubCircuit>();
        Register<EmoteRegionSubCircuit>();
        Register<LocomotionListModule>();
        Register<LocomotionModule>();
        Register<LocomotionSubCircuit>();

        Document = new DomNode(Schema.circuitType.Type).As<Circuit>();
    }

    public Circuit Document { get; private set; }

    private void Register<T>() where T : ModuleType, new()
    {
        // The new instance registers the type and stays tagged on it. Nodes of the type get their
        // own adapters through the extension info.
        new T().RegisterType(null, m_paletteService, this, new ExtensionInfo<T>(), false);
    }

    public void GetInfo(object item, ItemInfo info)
    {
        ElementType element = ((DomNodeType)item).GetTag<ElementType>();
        info.Label = element.Name;
        info.Description = element.Description;
    }

    public object Convert(object item)
    {
        DomNodeType type = (DomNodeType)item;
        // A palette item is a node type. The new node takes the type's display name and gets a
        // unique Id from Create.
        return ModuleType.Create(type, type.GetTag<ElementType>().Name);
    }

    public PluginResult Validate()
    {
        return Document.Validate();
    }
}
