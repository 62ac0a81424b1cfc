/*
 * xUnit tests that drive the repertoire editor through its palette. Each test builds a fresh
 * PaletteService and Editor and adds modules by converting a node type into a module. The tests
 * check pins, sub-circuit contents, validation messages, property grids, drop-down editors and the
 * main window. The assembly turns off parallel runs, and one test switches the shared Config
 * profile to Release and then to Dev.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Home.Core;
using Home.Editors.RepertoireEditor;
using Home.Editors.RepertoireEditor.Controls.Registers;
using Home.Editors.RepertoireEditor.Editors.TypeEditors;
using Home.Editors.RepertoireEditor.Repertoire;
using Home.Editors.RepertoireEditor.Repertoire.Modules;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Home.Editors.RepertoireEditor.Repertoire.SchemaTypes;
using Home.Editors.RepertoireEditor.Repertoire.SubCircuits;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Xunit;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EditorTests
{
    private readonly PaletteService m_palette = new PaletteService();
    private readonly Editor m_editor;

    /// <summary>
    /// xUnit makes a new instance of this class for each test, so each test gets its own palette,
    /// editor and document.
    /// </summary>
    public EditorTests() => m_editor = new Editor(m_palette);

    /// <summary>
    /// Converts a node type into a Module through the editor. It adds the module to the given
    /// circuit, or to the editor's document when none is given, and returns the module's T adapter.
    /// </summary>
    private T Add<T>(DomNodeType type, Circuit circuit = null) where T : class
    {
        Module module = (Module)m_editor.Convert(type);
        (circuit ?? m_editor.Document).Modules.Add(module);
        return module.As<T>();
    }

    /// <summary>
    /// Adds a sub-circuit holder to the document and returns the sub-circuit that it owns.
    /// </summary>
    private SubCircuit Sub(DomNodeType type) => Add<SubCircuitModuleType>(type).GetSubCircuit();

    /// <summary>
    /// Adds a locomotion module with the threshold to the circuit, then connects from's ModuleType
    /// to it, passing null for both pins.
    /// </summary>
    private LocomotionModule Connect(SubCircuit circuit, Module from, float threshold)
    {
        LocomotionModule module = Add<LocomotionModule>(LocomotionModule.Metadata.s_type, circuit);
        module.Threshold = threshold;
        circuit.Connections.Add(from.As<ModuleType>().Connect(null, module, null));
        return module;
    }

    /// <summary>
    /// The property descriptors that a grid would show for the node, taken from its DomNode's type
    /// descriptor.
    /// </summary>
    private static PropertyDescriptor[] Grid(Module module) => module.DomNode.GetProperties().Cast<PropertyDescriptor>().ToArray();

    /// <summary>
    /// Joins the text of each fatal message with "|", so an empty string means Validate reported no
    /// fatal.
    /// </summary>
    private string Fatals() => string.Join("|", m_editor.Validate().Fatals.Select(m => m.Text));

    [Fact]
    public void PaletteListsTheNodeTypesUnderTheirCategories()
    {
        // Categories appear in the order they were first used, each followed by its item labels.
        Assert.Equal("Repertoire: BlendAnimation EmoteRegion EmoteContextList LocomotionList Locomotion LocomotionState Emote: Context EmoteContext EmoteRegion",
            string.Join(" ", m_palette.Nodes.Cast<TreeNode>().Select(c => c.Text + ": " + string.Join(" ", c.Nodes.Cast<TreeNode>().Select(n => n.Text)))));
        // The tooltip is the description that the item's client gave through GetInfo.
        Assert.Equal("Join Animation blend modules to this module", m_palette.Nodes[0].Nodes[0].ToolTipText);
    }

    [Fact]
    public void BlendAnimationHasEightOutputPinsAndRefusesCopyAndDelete()
    {
        ElementType element = Add<Module>(BlendAnimationListModule.Metadata.s_type).DomNode.Type.GetTag<ElementType>();
        // Each name followed by its index: names 1 to 8 with indices 0 to 7 give "10", "21" and so
        // on up to "87".
        Assert.Equal("1021324354657687", string.Concat(element.Outputs.Select(p => p.Name + p.Index)));
        Assert.False(element.Inputs.Any() || element.AllowCopy || element.AllowDelete);
    }

    [Fact]
    public void EmoteRegionHasOneEmoteOutputPin()
    {
        ElementType element = Add<Module>(EmoteRegionModule.Metadata.s_type).DomNode.Type.GetTag<ElementType>();
        Assert.IsType<EmotePin>(Assert.Single(element.Outputs).PinType);
        Assert.Empty(element.Inputs);
    }

    private static void AssertContexts(SubCircuit circuit, string rootName)
    {
        // The root comes first, then the three contexts in this order.
        Assert.Equal(rootName + " standIdle sitIdle sitOnFloor", string.Join(" ", circuit.Modules.Select(m => m.Name)));
        // Each connection feeds the matching non-root module, in the same order.
        Assert.Equal(circuit.Modules.Skip(1), circuit.Connections.Select(c => c.InputModule));
        // Every connection goes from the root's context-list out pin into a context's InPin.
        Assert.All(circuit.Connections, c => Assert.True(c.OutputModule == circuit.Root && c.OutputPin == EmoteContextListModule.OutPin && c.InputPin == EmoteContextSubCircuit.InPin));
    }

    [Fact]
    public void EmoteContextHoldsItsRootAndThreeConnectedContexts()
    {
        SubCircuit first = Sub(EmoteContextListSubCircuit.Metadata.s_type);
        SubCircuit second = Sub(EmoteContextListSubCircuit.Metadata.s_type);
        AssertContexts(first, "Test");
        // Two holders must get different names and share no module ids.
        Assert.NotEqual(first.Name, second.Name);
        Assert.Empty(first.Modules.Select(m => m.Id).Intersect(second.Modules.Select(m => m.Id)));
    }

    [Fact]
    public void EmoteRegionSubCircuitHoldsTheSameGraph()
    {
        // Here the root is named after its module type instead of "Test".
        AssertContexts(Sub(EmoteRegionSubCircuit.Metadata.s_type), "EmoteContextListModule");
    }

    [Fact]
    public void LocomotionStateHoldsALocomotionListRoot()
    {
        SubCircuit circuit = Sub(LocomotionSubCircuit.Metadata.s_type);
        Assert.IsType<LocomotionListModule>(Assert.Single(circuit.Modules));
        Assert.Equal("Locomotion", circuit.Root.Name);
    }

    [Fact]
    public void RegionMustBeSetAndUnderDevASupportedLanguage()
    {
        EmoteRegionSubCircuit node = Add<EmoteRegionSubCircuit>(EmoteRegionSubCircuit.Metadata.s_type);
        // The unset-region message is tagged with the document circuit that holds the node.
        Assert.Same(m_editor.Document, m_editor.Validate().Fatals.Single(m => m.Text == "Region attribute not set").GetTag<Circuit>());
        // An empty string also counts as not set.
        node.Region = "";
        Assert.Equal("Region attribute not set", Fatals());
        node.Region = "EN";
        Assert.Equal("Region attribute is not a valid selection", Fatals());
        // Under Release, Validate reports nothing for "EN"; under Dev, the lower-case "en" passes.
        Config.Instance.Profile = Config.ProfileType.Release;
        Assert.Null(m_editor.Validate());
        Config.Instance.Profile = Config.ProfileType.Dev;
        node.Region = "en";
        Assert.Null(m_editor.Validate());
    }

    [Fact]
    public void OneLocomotionFromTheRootNeedsThresholdZero()
    {
        SubCircuit circuit = Sub(LocomotionSubCircuit.Metadata.s_type);
        LocomotionModule walk = Connect(circuit, circuit.Root, 0.5f);
        // This hangs off walk, not the root, so the root still has a single locomotion, at 0.5,
        // and the message names walk and its circuit.
        Connect(circuit, walk, 0);
        Assert.Equal("Singular locomotions must have a threshold value of zero.", Fatals());
        Assert.Same(circuit, m_editor.Validate().Fatals[0].GetTag<Circuit>());
        Assert.Same(walk, m_editor.Validate().Fatals[0].GetTag<Module>());
        walk.Threshold = 0;
        Assert.Empty(Fatals());
        walk.Threshold = 0.5f;
        // A second locomotion from the root means walk is no longer singular, so 0.5 is accepted.
        Connect(circuit, circuit.Root, 0.5f);
        Assert.Empty(Fatals());
    }

    [Fact]
    public void ANodeInASubCircuitIsReportedThroughItsHolder()
    {
        SubCircuit circuit = Sub(LocomotionSubCircuit.Metadata.s_type);
        Add<Module>(EmoteRegionSubCircuit.Metadata.s_type, circuit);
        // An emote region holder placed inside a locomotion sub-circuit gives exactly one fatal,
        // tagged with that sub-circuit rather than the document.
        Assert.Same(circuit, m_editor.Validate().Fatals.Single().GetTag<Circuit>());
    }

    [Fact]
    public void EmoteRegionGridShowsOnlyNameAndRenames()
    {
        Module node = Add<Module>(EmoteRegionModule.Metadata.s_type);
        // Name is the only grid property, and setting it through the descriptor renames the
        // module.
        Assert.Single(Grid(node)).SetValue(node.DomNode, "North");
        Assert.Equal("North", node.Name);
    }

    [Fact]
    public void RegionDropDownOffersTheSupportedLanguages()
    {
        EmoteRegionSubCircuit node = Add<EmoteRegionSubCircuit>(EmoteRegionSubCircuit.Metadata.s_type);
        PropertyDescriptor region = Assert.Single(Grid(node));
        // The region editor drops down a list box through the stub service. The callback checks
        // the offered languages and picks index 1, so EditValue returns "fr".
        region.SetValue(node.DomNode, ((UITypeEditor)region.GetEditor(typeof(UITypeEditor))).EditValue(null, new EditorService(control =>
        {
            Assert.Equal("en fr de ja", string.Join(" ", ((ListBox)control).Items.Cast<string>()));
            ((ListBox)control).SelectedIndex = 1;
        }), null));
        Assert.Equal("fr", node.Region);
    }

    [Fact]
    public void LocomotionGridShowsNameAndThreshold()
    {
        LocomotionModule node = Add<LocomotionModule>(LocomotionModule.Metadata.s_type);
        PropertyDescriptor[] grid = Grid(node);
        Assert.Equal("Name Id Threshold", string.Join(" ", grid.Select(p => p.Name)));
        // Threshold is the third property; its converter parses "0.5" into a float.
        grid[2].SetValue(node.DomNode, grid[2].Converter.ConvertFromInvariantString("0.5"));
        Assert.Equal(0.5f, node.Threshold);
    }

    [Fact]
    public void RegisterDropDownReturnsThePickedRegisterElseTheIncomingOne()
    {
        // The register node is made directly, not through the palette, and is named Register2.
        RegisterType incoming = new DomNode(Schema.registerType.Type).As<RegisterType>();
        incoming.Name = "Register2";
        // The drop-down preselects the incoming name; picking index 2 returns the register named
        // Register3.
        object picked = new ClearRegisterTypeEditor().EditValue(null, new EditorService(control =>
        {
            Assert.Equal("Register2", ((RegisterControl)control).SelectedItem);
            ((RegisterControl)control).SelectedIndex = 2;
        }), incoming);
        Assert.Equal("Register3", ((RegisterType)picked).Name);
        // A bare ServiceContainer supplies no editor service, so EditValue returns the incoming
        // object unchanged.
        Assert.Same(incoming, new ClearRegisterTypeEditor().EditValue(null, new ServiceContainer(), incoming));
    }

    [Fact]
    public void MainWindowAddsValidatesAndRefusesToDeleteBlendAnimation()
    {
        using (Form form = new MainForm())
        {
            PaletteService palette = form.Controls.OfType<PaletteService>().Single();
            TreeView tree = form.Controls.OfType<TreeView>().First();
            ListBox messages = form.Controls.OfType<ListBox>().Single();
            Action<string> click = text => form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
            // Palette category 1 item 2 is the Emote category's EmoteRegion; after adding it,
            // Validate lists its unset region first.
            palette.SelectedNode = palette.Nodes[1].Nodes[2];
            click("Add");
            click("Validate");
            Assert.StartsWith("Region attribute not set", (string)messages.Items[0]);
            palette.SelectedNode = palette.Nodes[0].Nodes[0];
            click("Add");
            // After both adds, tree node 1 is BlendAnimation; Delete leaves it in place and adds a
            // message, so the tree keeps two nodes.
            tree.SelectedNode = tree.Nodes[1];
            click("Delete");
            Assert.Equal("BlendAnimation cannot be deleted.", messages.Items[1]);
            Assert.Equal(2, tree.Nodes.Count);
        }
    }

    /// <summary>
    /// Minimal editor service. It returns itself for any requested service and runs the callback
    /// instead of showing a drop-down, so a test can inspect and set the control synchronously.
    /// Dialogs return DialogResult.None.
    /// </summary>
    private class EditorService : IServiceProvider, IWindowsFormsEditorService
    {
        private readonly Action<Control> m_pick;

        public EditorService(Action<Control> pick) => m_pick = pick;

        public object GetService(Type serviceType) => this;

        public void DropDownControl(Control control) => m_pick(control);

        public void CloseDropDown() { }

        public DialogResult ShowDialog(Form dialog) => DialogResult.None;
    }
}
