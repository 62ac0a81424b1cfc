/*
 * Node type for the emote context list root. Registration adds one unnamed emote output pin at
 * index 0 and the list image. It then registers the type and keeps the pin and the type in static
 * Metadata.
 */
using System;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf.Applications;
using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire.Modules;

/// <summary>
/// Root of an emote context list, with one emote output pin towards its contexts.
/// </summary>
class EmoteContextListModule : ModuleType
{
    public EmoteContextListModule()
        : base(Schema.emoteContextListModuleType.typeName, "EmoteContextList", "Root of the emote contexts")
    {
    }

    #region IConnectable Members

    public static ElementType.Pin OutPin
    {
        // Null until the type has been registered.
        get { return Metadata.s_outPin; }
    }

    public static class Metadata
    {
        public static DomNodeType s_type;
        public static ElementType.Pin s_outPin;
    }

    #endregion

    #region ModuleType Members

    public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
    {
        // The pin and image must come before the base call, which puts them into the ElementType.
        // A second registration would overwrite the static fields.
        Metadata.s_outPin = RegisterOutputPin(String.Empty, new EmotePin(), 0);
        RegisterImage(Resources.EmoteList);
        Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
        return Metadata.s_type;
    }

    #endregion
}
