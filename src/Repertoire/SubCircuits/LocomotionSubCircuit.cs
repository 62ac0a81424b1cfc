/*
 * Defines the locomotion state sub-circuit type, rooted at a locomotion list module and fed
 * through one StatePin input. Validation inspects the modules reached by the root's outbound
 * connections. When exactly one of them is a LocomotionModule, its Threshold must be zero;
 * otherwise a fatal error is reported, tagged with the sub-circuit and that module. The base
 * validation result is then added.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Sce.Atf;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Home.Editors.RepertoireEditor.Repertoire.Modules;
using Home.Editors.RepertoireEditor.Controls.Registers;
using Attribute = Sce.Atf.Dom.Attribute;
using Home.Editors.RepertoireEditor.Validation;
using Home.Plugin;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Core;

namespace Home.Editors.RepertoireEditor.Repertoire.SubCircuits
{
    public class LocomotionSubCircuit : SubCircuitModuleType, IValidatable
    {
        public LocomotionSubCircuit() : base(Schema.locomotionFacadeType.typeName, "LocomotionState", "LocomotionState", PaletteCategory.Repertoire)
        {
        }

        #region IConnectable Members

        public static ElementType.Pin InPin
        {
            get { return Metadata.s_inPin; }
            set { Metadata.s_inPin = value; }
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
            // Creates one unlabelled input at index 0 that takes a StatePin. The two boolean flags
            // are passed through as they are.
            Metadata.s_inPin = RegisterInputPin(String.Empty, new StatePin(), 0, false, true);

            // The root is the LocomotionListModule type, registered under "Locomotion", so that
            // type's metadata must already be set.
            RegisterRoot(LocomotionListModule.Metadata.s_type, "Locomotion");

            RegisterImage(Resources.LocomotionImage);

            Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
            return Metadata.s_type;
        }

        #endregion

        #region IValidatable Members

        PluginResult IValidatable.Validate()
        {
            // The result is created up front, so this method returns a non-null PluginResult even
            // when nothing is reported.
            PluginResult result = new PluginResult();
            SubCircuit subCircuit = GetSubCircuit();

            // Connections for the root are collected by ConnectionListHelper, and only their
            // InputModule ends are checked below.
            IList<Connection> childConnections = ConnectionListHelper.GetOutBoundConnectionsFor(subCircuit.Root, subCircuit.Connections);
            List<LocomotionModule> locomotionModules = new List<LocomotionModule>();

            foreach (Connection conn in childConnections)
            {
                // Targets that are not LocomotionModule are skipped. For example, two locomotions
                // plus one other module give a count of 2, and no threshold check runs.
                if (conn.InputModule.Is<LocomotionModule>())
                {
                    locomotionModules.Add(conn.InputModule.As<LocomotionModule>());
                }
            }

            // With two or more locomotions, any threshold passes this step. With exactly one, a
            // Threshold of 1 adds the fatal error below, and 0 passes.
            if (locomotionModules.Count == 1)
            {
                if (locomotionModules[0].Threshold != 0)
                {
                    var msg = new PluginMessage("Singular locomotions must have a threshold value of zero.", PluginResult.PluginLevel.Error);
                    msg.SetTag<Circuit>(subCircuit);
                    msg.SetTag(locomotionModules[0].As<Module>());
                    result.Fatals.Add(msg);
                }
            }

            // Findings from the base validation are added only when the base returns a result.
            PluginResult baseResult = base.Validate();
            if (baseResult != null)
                result.AddResult(baseResult);

            return result;
        }

        #endregion
    }
}
