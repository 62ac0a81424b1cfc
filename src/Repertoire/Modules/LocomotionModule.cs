/*
 * Node type for a locomotion, with one required, unnamed animation input pin without fan-in and
 * the locomotion image. A float Threshold attribute and its grid row are added after the base
 * registration.
 */
using System;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using PropertyDescriptorCollection = System.ComponentModel.PropertyDescriptorCollection;

namespace Home.Editors.RepertoireEditor.Repertoire.Modules;

/// <summary>
/// Locomotion with one animation input pin and a float Threshold, shown in the grid.
/// </summary>
class LocomotionModule : ModuleType
{
    public LocomotionModule()
        : base(Schema.locomotionModuleType.typeName, "Locomotion", "Locomotion chosen from its threshold")
    {
    }

    #region IConnectable Members

    /// <summary>
    /// Null until registration. Threshold reads its attribute info from here, so it works only
    /// after the type is registered.
    /// </summary>
    public static class Metadata
    {
        public static DomNodeType s_type;
        public static ElementType.Pin s_inPin;
        public static AttributeInfo s_thresholdAttribute;
    }

    #endregion

    public float Threshold
    {
        // The stored attribute value is cast to float.
        get { return (float)DomNode.GetAttribute(Metadata.s_thresholdAttribute); }
        set { DomNode.SetAttribute(Metadata.s_thresholdAttribute, value); }
    }

    #region ModuleType Members

    public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
    {
        Metadata.s_inPin = RegisterInputPin(String.Empty, new AnimationPin(), 0, false, true);
        RegisterImage(Resources.LocomotionImage);
        Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);

        // The base call creates the type, so the attribute can only be defined afterwards. It is
        // then looked up by name for the property.
        Metadata.s_type.Define(CreateAttribute<float>("Threshold", "Threshold"));
        Metadata.s_thresholdAttribute = Metadata.s_type.GetAttributeInfo("Threshold");

        // Adds the Threshold row to the collection tagged by the base, next to Name and Id.
        Metadata.s_type.GetTag<PropertyDescriptorCollection>().Add(CreateAttributePropertyDescriptor("Threshold", Metadata.s_thresholdAttribute, "Details", "The threshold of the locomotion", false, null, null));
        return Metadata.s_type;
    }

    #endregion
}
