/*
 * Registers a module type with one unlabelled emote output pin. Its property descriptors are
 * replaced with a single "Name" entry, bound to the module's label attribute and listed under
 * Details. OutPin and Metadata.s_type are filled only in RegisterType, so both are null until it
 * has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Sce.Atf.Rendering;
using Sce.Atf.Adaptation;
using Attribute = Sce.Atf.Dom.Attribute;
using PropertyDescriptorCollection = System.ComponentModel.PropertyDescriptorCollection;

namespace Home.Editors.RepertoireEditor.Repertoire.Modules
{
    class EmoteRegionModule : ModuleType
    {
        public EmoteRegionModule()
            : base(Schema.EmoteRegionModuleType.typeName, "EmoteRegion", "EmoteRegion")
        {
        }

        #region IConnectable Members

        public static ElementType.Pin OutPin
        {
            get { return Metadata.s_outPin; }
            set { Metadata.s_outPin = value; }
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
            // The pin has an empty label and index 0, and it is the only pin this type registers.
            Metadata.s_outPin = RegisterOutputPin(String.Empty, new EmotePin(), 0);
            RegisterImage(Resources.RegionImage);
            Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);

            // This runs after base.RegisterType because the descriptor collection is tagged onto
            // the node type returned there. The result is a one-entry property set: Name, under
            // Details, with no custom editor.
            List<PropertyDescriptor> nameProperty = new List<PropertyDescriptor>();
            nameProperty.Add(CreateAttributePropertyDescriptor("Name", Schema.moduleType.labelAttribute, "Details", "The name of the module", false, null, null));
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(nameProperty.ToArray());

            Metadata.s_type.SetTag<PropertyDescriptorCollection>(properties);

            return Metadata.s_type;
        }

        #endregion
    }
}
