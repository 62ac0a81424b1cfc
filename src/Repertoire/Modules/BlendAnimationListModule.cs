/*
 * Defines a module type with eight animation output pins that other animation blend modules are
 * joined to. RegisterType creates the pins and the resulting DomNodeType and stores them in static
 * Metadata slots. The static AnimationOutPin properties therefore return null until RegisterType
 * has run. Because Metadata is static, every instance and every caller share the same pin objects,
 * and a later registration replaces them for all of them.
 */
using System;
using System.Windows.Forms;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Sce.Atf;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Sce.Atf.Rendering;
using Sce.Atf.Adaptation;
using Home.Editors.RepertoireEditor.Runtime;
using Attribute = Sce.Atf.Dom.Attribute;

namespace Home.Editors.RepertoireEditor.Repertoire.Modules
{
    class BlendAnimationListModule : ModuleType
    {
        public BlendAnimationListModule()
            : base(Schema.blendAnimationListType.typeName, "BlendAnimation", "Join Animation blend modules to this module")
        {
        }

        #region IConnectable Members

        /// <summary>
        /// These pass straight through to Metadata. Pin N here is the output registered at index N
        /// with the label N+1, so AnimationOutPin0 is labelled "1" and AnimationOutPin7 is labelled
        /// "8".
        /// </summary>
        public static ElementType.Pin AnimationOutPin0
        {
            get { return Metadata.s_animationOutPin0; }
            set { Metadata.s_animationOutPin0 = value; }
        }
        
        public static ElementType.Pin AnimationOutPin1
        {
            get { return Metadata.s_animationOutPin1; }
            set { Metadata.s_animationOutPin1 = value; }
        }
        
        public static ElementType.Pin AnimationOutPin2
        {
            get { return Metadata.s_animationOutPin2; }
            set { Metadata.s_animationOutPin2 = value; }
        }

        public static ElementType.Pin AnimationOutPin3
        {
            get { return Metadata.s_animationOutPin3; }
            set { Metadata.s_animationOutPin3 = value; }
        }

        public static ElementType.Pin AnimationOutPin4
        {
            get { return Metadata.s_animationOutPin4; }
            set { Metadata.s_animationOutPin4 = value; }
        }

        public static ElementType.Pin AnimationOutPin5
        {
            get { return Metadata.s_animationOutPin5; }
            set { Metadata.s_animationOutPin5 = value; }
        }
        
        public static ElementType.Pin AnimationOutPin6
        {
            get { return Metadata.s_animationOutPin6; }
            set { Metadata.s_animationOutPin6 = value; }
        }
        
        public static ElementType.Pin AnimationOutPin7
        {
            get { return Metadata.s_animationOutPin7; }
            set { Metadata.s_animationOutPin7 = value; }
        }

        /// <summary>
        /// Holds the shared results of registering this module type. Each pin field is written in
        /// RegisterType. s_type holds whatever node type the base registration returned.
        /// </summary>
        public static class Metadata
        {
            public static DomNodeType s_type;
            public static ElementType.Pin s_animationOutPin0;
            public static ElementType.Pin s_animationOutPin1;
            public static ElementType.Pin s_animationOutPin2;
            public static ElementType.Pin s_animationOutPin3;
            public static ElementType.Pin s_animationOutPin4;
            public static ElementType.Pin s_animationOutPin5;
            public static ElementType.Pin s_animationOutPin6;
            public static ElementType.Pin s_animationOutPin7;
        }

        #endregion

        #region ModuleType Members

        public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
        {
            // The image, all eight pins and the copy and delete flags are set on this instance
            // before base.RegisterType is called. That base call is the only step here that
            // produces the DomNodeType.
            RegisterImage(Resources.BlendAnimationImage);

            // Labels are one-based strings and indices are zero-based: "1" goes to index 0, up to
            // "8" at index 7. Each pin gets its own new AnimationPin instance.
            Metadata.s_animationOutPin0 = RegisterOutputPin("1", new AnimationPin(), 0);
            Metadata.s_animationOutPin1 = RegisterOutputPin("2", new AnimationPin(), 1);
            Metadata.s_animationOutPin2 = RegisterOutputPin("3", new AnimationPin(), 2);
            Metadata.s_animationOutPin3 = RegisterOutputPin("4", new AnimationPin(), 3);
            Metadata.s_animationOutPin4 = RegisterOutputPin("5", new AnimationPin(), 4);
            Metadata.s_animationOutPin5 = RegisterOutputPin("6", new AnimationPin(), 5);
            Metadata.s_animationOutPin6 = RegisterOutputPin("7", new AnimationPin(), 6);
            Metadata.s_animationOutPin7 = RegisterOutputPin("8", new AnimationPin(), 7);

            // Users cannot copy or delete modules of this type. Both flags are set before the base
            // registration below.
            AllowCopy = false;
            AllowDelete = false;
            
            // The node type is both cached in Metadata.s_type and returned, so other code, such as
            // sub-circuit definitions that build nodes of this type, can reach it without holding
            // this instance.
            Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
            return Metadata.s_type;
        }
        #endregion
    }
}
