/*
 * Node type for the locomotion list root. Registration adds one unnamed animation output pin at
 * index 0 and the locomotion image, and keeps the pin and the type in static Metadata.
 */
using System;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf.Applications;
using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire.Modules;

/// <summary>
/// Root of a locomotion state, with one animation output pin towards its locomotions.
/// </summary>
class LocomotionListModule : ModuleType
{
    public LocomotionListModule()
        : base(Schema.locomotionListModuleType.typeName, "LocomotionList", "Root of the locomotions")
    {
    }

    #region IConnectable Members

    /// <summary>
    /// Filled by RegisterType, so its fields are null before registration.
    /// </summary>
    public static class Metadata
    {
        public static DomNodeType s_type;
        public static ElementType.Pin s_outPin;
    }

    #endregion

    #region ModuleType Members

    public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
    {
        // Set before the base call, which copies the image and takes the pin list into the
        // ElementType.
        Metadata.s_outPin = RegisterOutputPin(String.Empty, new AnimationPin(), 0);
        RegisterImage(Resources.LocomotionImage);
        Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
        return Metadata.s_type;
    }

    #endregion
}
