/*
 * Defines the Context item of the Emote palette category. RegisterType registers one input pin of
 * emote type and the EmoteList image, then lets the base class register the node type. It keeps
 * the pin and the returned type in the static Metadata fields, which InPin and other code read.
 */
using System;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf.Applications;
using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire.SubCircuits;

/// <summary>
/// One emote context, with an emote input pin and a sub-circuit without a root.
/// </summary>
class EmoteContextSubCircuit : SubCircuitModuleType
{
    public EmoteContextSubCircuit()
        : base(Schema.emoteContextSubCircuitType.typeName, "Context", "One emote context", PaletteCategory.Emote)
    {
    }

    #region IConnectable Members

    public static ElementType.Pin InPin
    {
        get { return Metadata.s_inPin; }
    }

    public static class Metadata
    {
        public static DomNodeType s_type;
        public static ElementType.Pin s_inPin;
    }

    #endregion

    #region ModuleType Members

    public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
    {
        // Metadata is filled only here, so InPin stays null until RegisterType has run.
        Metadata.s_inPin = RegisterInputPin(String.Empty, new EmotePin(), 0, false, true);
        RegisterImage(Resources.EmoteList);
        Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
        return Metadata.s_type;
    }

    #endregion
}
