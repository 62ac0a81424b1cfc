/*
 * Defines a sub-circuit module type whose default contents are an emote context list module, used
 * as root, wired to three emote context sub-circuits named standIdle, sitIdle and sitOnFloor.
 * RegisterType creates the single input pin and names the context list type as root under
 * "Context". It then caches the resulting node type in Metadata. DefineSubcircuit reads the
 * metadata and pins of EmoteContextListModule and EmoteContextSubCircuit, so those types must be
 * registered before it is called.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Home.Editors.RepertoireEditor.Controls.Manifest;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Editors.RepertoireEditor.Repertoire.SubCircuits;
using Sce.Atf;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Home.Editors.RepertoireEditor.Repertoire.Modules;
using Home.Editors.RepertoireEditor.Controls.Registers;
using Attribute = Sce.Atf.Dom.Attribute;

namespace Home.Editors.RepertoireEditor.Repertoire.SubCircuits
{
    class EmoteContextListSubCircuit : SubCircuitModuleType
    {
        public EmoteContextListSubCircuit()
            : base(Schema.EmoteContextListSubCircuitType.typeName, "EmoteContext", "EmoteContext", PaletteCategory.Emote)
        {
        }

        public override SubCircuit DefineSubcircuit()
        {
            // If the new node cannot be adapted to SubCircuit, As returns null and the method
            // returns null without building anything.
            SubCircuit circuit = new DomNode(Schema.subCircuitType.Type).As<SubCircuit>();

            if (circuit != null)
            {
                // Sets up a layout grid over a 2000 by 2000 area. Request(1) places the root, and
                // Request(2) is called once for each child, three times in all.
                CircuitPartition partition = new CircuitPartition(new Size(2000, 2000), 10, 20);

                ModuleType context = new DomNode(EmoteContextListModule.Metadata.s_type).As<ModuleType>();
                context.Name = "Test";
                // The Id comes from UniqueNameHelper.Namer, while Name keeps the plain literal
                // "Test".
                context.Id = UniqueNameHelper.Namer.Name("Test");
                context.Position = partition.Request(1);
                // Synchronize is called after the name, id and position are set, and before the
                // module is added to the circuit.
                context.Synchronize();

                circuit.Name = UniqueNameHelper.Namer.Name("EmoteContextListSubCircuit");
                circuit.Modules.Add(context);
                // The context list module becomes the root, which matches the type that
                // RegisterRoot names as "Context".
                circuit.Root = context;

                // Children are added only when the root is the sole module, so the three defaults
                // are attached to a circuit that holds exactly the root.
                if (circuit.Modules != null && circuit.Modules.Count == 1)
                {
                    EmoteContextSubCircuit standIdle = new DomNode(EmoteContextSubCircuit.Metadata.s_type).As<EmoteContextSubCircuit>();
                    standIdle.Name = "standIdle";
                    standIdle.Id = UniqueNameHelper.Namer.Name("standIdle");
                    standIdle.Position = partition.Request(2);
                    standIdle.Synchronize();
                    circuit.Modules.Add(standIdle);
                    // Each child is connected from the root's single OutPin to that child's InPin.
                    // All three children therefore hang off the same output pin of the context
                    // list.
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
        }

        #endregion

        #region ModuleType Members
        public override DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
        {
            // Creates one unlabelled input at index 0 using an EmoteRegionPin. The two boolean
            // flags are passed through as they are.
            Metadata.s_inPin = RegisterInputPin(String.Empty, new EmoteRegionPin(), 0, false, true);

            // This reads EmoteContextListModule.Metadata.s_type, so that module type has to be
            // registered before this one.
            RegisterRoot(EmoteContextListModule.Metadata.s_type, "Context");
            RegisterImage(Resources.EmoteList);

            Metadata.s_type = base.RegisterType(loader, paletteService, client, extensionType, internalBuild);
            return Metadata.s_type;
        }

        #endregion
    }
}
