/*
 * Defines an emote sub-circuit type that adds a string "Region" attribute and checks it during
 * validation. DefineSubcircuit builds the default layout: a context list root fanning out to three
 * emote context sub-circuits. RegisterType defines Region on the node type returned by the base
 * registration and exposes it as the only property, edited through RegionTypeEditor. Validate
 * fails when Region is empty, and in the Dev profile also when Region is not one of the supported
 * languages. It then merges in the base class's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Home.Editors.RepertoireEditor.Controls.Manifest;
using Home.Editors.RepertoireEditor.Controls.Registers;
using Home.Editors.RepertoireEditor.Controls.events;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Editors.RepertoireEditor.Repertoire.SubCircuits;
using Sce.Atf;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Home.Editors.RepertoireEditor.Repertoire.Modules;
using Home.Editors.RepertoireEditor.Runtime;
using Home.Editors.RepertoireEditor.Validation;
using Home.Plugin;
using PathUtil = Sce.Atf.PathUtil;
using Attribute = Sce.Atf.Dom.Attribute;

namespace Home.Editors.RepertoireEditor.Repertoire.SubCircuits
{
    class EmoteRegionSubCircuit : SubCircuitModuleType, IValidatable
    {
        public EmoteRegionSubCircuit()
            : base(Schema.EmoteRegionSubCircuit.typeName, "EmoteRegion", "EmoteRegion", PaletteCategory.Emote)
        {
        }

        public override SubCircuit DefineSubcircuit()
        {
            // If adaptation to SubCircuit fails, the method skips building and returns null.
            SubCircuit circuit = new DomNode(Schema.subCircuitType.Type).As<SubCircuit>();

            if (circuit != null)
            {
                CircuitPartition partition = new CircuitPartition(new Size(2000, 2000), 10, 20);

                // The root's Id is made from "EmoteContextListModule" through the namer, and the
                // root takes the first layout slot, Request(1).
                ModuleType context = new DomNode(EmoteContextListModule.Metadata.s_type).As<ModuleType>();
                context.Id = UniqueNameHelper.Namer.Name("EmoteContextListModule");
                context.Name = "EmoteContextListModule";
                context.Position = partition.Request(1);

                circuit.Name = UniqueNameHelper.Namer.Name("EmoteRegionSubCircuit");
                circuit.Modules.Add(context);
                circuit.Root = context;

                // The three default children are added only while the root is the lone module in
                // the circuit.
                if (circuit.Modules != null && circuit.Modules.Count == 1)
                {
                    // Each child follows the same order: set name, unique id and slot, call
                    // Synchronize, add it to Modules, then connect it.
                    EmoteContextSubCircuit standIdle = new DomNode(EmoteContextSubCircuit.Metadata.s_type).As<EmoteContextSubCircuit>();
                    standIdle.Name = "standIdle";
                    standIdle.Id = UniqueNameHelper.Namer.Name("standIdle");
                    standIdle.Position = partition.Request(2);
                    standIdle.Synchronize();
                    circuit.Modules.Add(standIdle);
                    // All three children are connected from the root's OutPin to their own InPin,
                    // fanning out from one output.
                    circuit.Connections.Add(context.Connect(EmoteContextListModule.OutPin, standIdle, EmoteContextSubCircuit.InPin));

                    EmoteContextSubCircuit sitIdle = new DomNode(EmoteContextSubCircuit.Metadata.s_type).As<EmoteContextSubCircuit>();
                    sitIdle.Name = "sitIdle";
                    sitIdle.Id = UniqueNameHelper.Namer.Name("sitIdle");
                    sitIdle.Position = partition.Request(2);
                    sitIdle.Synchronize();
                    circuit.Modules.Add(sitIdle);
                    circuit.Connections.Add(context.Connect(EmoteContextListModule.OutPin, sitIdle, EmoteContextSubCircuit.InPin));

                    EmoteContextSubCircuit sitOnFloor = new DomNode(EmoteContextSubCircuit.Metadata.s_type).As<EmoteContextSubCircuit>();
                    sitOnFloor.Name = "sitOnFloor";
                    sitOnFloor.Id = UniqueNameHelper.Namer.Name("sitOnFloor");
                    sitOnFloor.Position = partition.Request(2);
                    sitOnFloor.Synchronize();
                    circuit.Modules.Add(sitOnFloor);
                    circuit.Connections.Add(context.Connect(EmoteContextListModule.OutPin, sitOnFloor, EmoteContextSubCircuit.InPin));
                }
            }

            return circuit;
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
            /// <summary>
            /// The AttributeInfo for Region is set in RegisterType after the attribute is defined.
            /// Region's getter and setter depend on it being set.
            /// </summary>
            public static AttributeInfo s_regionAttribute;
        }
        #endregion

        public string Region
        {
            // Returns null when the stored value is not a string. Validate treats that the same as
            // an empty Region.
            get { return this.DomNode.GetAttribute(Metadata.s_regionAttribute) as string; }
            set { this.DomNode.SetAttribute(Metadata.s_regionAttribute, value); }
        }

        #region ModuleType Members
        public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
        {
            Metadata.s_inPin = RegisterInputPin(String.Empty, new EmoteRegionPin(), 0, false, true);
            RegisterImage(Resources.RegionImage);

            RegisterRoot(EmoteContextListModule.Metadata.s_type, "Context");
            // The Region attribute is defined on the node type this base call returns, so the
            // definition must come after it. GetAttributeInfo then fetches the info by the same
            // name, "Region".
            Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);

            Metadata.s_type.Define(this.CreateAttribute<String>("Region", "Region"));
            Metadata.s_regionAttribute = Metadata.s_type.GetAttributeInfo("Region");

            List<Sce.Atf.Dom.PropertyDescriptor> regionProperty = new List<Sce.Atf.Dom.PropertyDescriptor>();
            // Builds a one-entry collection: Region under Details, edited with a RegionTypeEditor,
            // so Region is the only property this type lists.
            regionProperty.Add(CreateAttributePropertyDescriptor("Region", Metadata.s_regionAttribute, "Details", "Select a specific region to use the emotes", false, new RegionTypeEditor(), null));
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(regionProperty.ToArray());

            Metadata.s_type.SetTag<PropertyDescriptorCollection>(properties);
            return Metadata.s_type;
        }
        #endregion

        PluginResult IValidatable.Validate()
        {
            // The result stays null when this method finds no problem. If the base result is also
            // null, the method returns null.
            PluginResult result = null;

            // Null and empty fail the same way. The message is tagged with the Circuit adapted
            // from the node's parent.
            if (string.IsNullOrEmpty(Region))
            {
                var msgAttribute = new PluginMessage("Region attribute not set", PluginResult.PluginLevel.Error);
                msgAttribute.SetTag<Circuit>(this.DomNode.Parent.As<Circuit>());

                result = new PluginResult();
                result.Fatals.Add(msgAttribute);
            }
            else if (Home.Core.Config.Instance.Profile == Core.Config.ProfileType.Dev)
            {
                // This check runs only in the Dev profile. In other profiles, any non-empty Region
                // passes this step.
                bool good = false;
                // The match uses exact, case-sensitive string equality. For example, a Region that
                // differs from a listed language only in letter case is reported as invalid.
                foreach (string lang in Object.ObjectManager.SupportedLanguages)
                {
                    if (lang == Region)
                    {
                        good = true;
                    }
                }

                if (!good)
                {
                    var msgAttribute = new PluginMessage("Region attribute is not a valid selection", PluginResult.PluginLevel.Error);
                    msgAttribute.SetTag<Circuit>(this.DomNode.Parent.As<Circuit>());

                    result = new PluginResult();
                    result.Fatals.Add(msgAttribute);
                }
            }

            // Base findings are folded in. They become the result when this method found nothing,
            // and are otherwise added to the existing result.
            PluginResult baseResult = base.Validate();
            if (baseResult != null)
            {
                if (result == null)
                    result = baseResult;
                else
                    result.AddResult(baseResult);
            }

            return result;
        }
    }
}
