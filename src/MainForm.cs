/*
 * Main window: the palette on the left, a tree of the document, a property grid for the selected
 * node, a message list and a toolbar. Each command acts on the module selected in the tree and
 * changes the document through the Editor and its circuits. Problems go to the message list, and
 * the tree is rebuilt afterwards. A rebuild restores the selection by matching each row's module
 * against the module selected before.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sce.Atf.Applications;
using Home.Editors.RepertoireEditor.Repertoire;
using Home.Plugin;

namespace Home.Editors.RepertoireEditor;

/// <summary>
/// The editor's window: palette, document tree, property grid, messages and commands.
/// </summary>
class MainForm : Form
{
    /// <summary>
    /// This is also the palette service handed to the Editor, which fills it with the node types.
    /// </summary>
    private readonly PaletteService m_palette = new PaletteService { Dock = DockStyle.Left, Width = 200 };
    private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Fill };
    private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Right, Width = 300 };
    private readonly ListBox m_messages = new ListBox { Dock = DockStyle.Bottom };
    private readonly Editor m_editor;

    public MainForm()
    {
        Text = "Repertoire Editor";
        Size = new Size(1000, 700);
        // Creating the Editor registers the node types into the palette, so the palette is
        // expanded only afterwards.
        m_editor = new Editor(m_palette);
        m_palette.ExpandAll();
        ToolStrip commands = new ToolStrip();
        commands.Items.Add("Add", null, delegate { Add(); });
        commands.Items.Add("Connect", null, delegate { Connect(); });
        commands.Items.Add("Delete", null, delegate { Delete(); });
        commands.Items.Add("Copy", null, delegate { Copy(); });
        commands.Items.Add("Validate", null, delegate { ValidateDocument(); });
        // A grid edit can change a node's Name, which the tree shows, so the tree is rebuilt after
        // each edit.
        m_grid.PropertyValueChanged += delegate { ShowDocument(); };
        // The grid edits the selected node's DomNode directly. A row without a module, such as a
        // pin row, clears the grid.
        m_tree.AfterSelect += delegate { m_grid.SelectedObject = Selected?.DomNode; };
        Controls.AddRange(new Control[] { m_tree, m_palette, m_grid, m_messages, commands });
    }

    private Module Selected
    {
        // Only module rows carry a Module tag. Pin, sub-circuit and connection rows give null.
        get { return m_tree.SelectedNode?.Tag as Module; }
    }

    private Circuit Holder
    {
        // Requires a selected module, and returns the circuit it sits in, either the document or a
        // sub-circuit.
        get { return Selected.DomNode.Parent.As<Circuit>(); }
    }

    // Into the sub-circuit of the selected node, else the circuit holding it, else the document.
    private void Add()
    {
        // Non-null only when the selected node is itself a sub-circuit node.
        SubCircuitModuleType holder = Selected?.As<SubCircuitModuleType>();
        Module module = m_palette.ConvertSelected() as Module;
        // If the palette selection gives no Module, nothing is added, but the tree is still
        // rebuilt.
        if (module != null)
            (holder != null ? holder.GetSubCircuit() : Selected != null ? Holder : m_editor.Document).Modules.Add(module);
        ShowDocument();
    }

    // From the output pin of the root of the selected node's circuit to the node's input pin.
    private void Connect()
    {
        // Null when nothing is selected or when the node's parent is not a sub-circuit.
        SubCircuit circuit = Selected?.DomNode.Parent.As<SubCircuit>();
        if (circuit == null || circuit.Root == null || !Element(Selected).Inputs.Any())
            m_messages.Items.Add("Select a node with an input pin in a sub-circuit.");
        else
            circuit.Connections.Add(circuit.Root.As<ModuleType>().Connect(Element(circuit.Root).Outputs[0], Selected, Element(Selected).Inputs[0]));
        ShowDocument();
    }

    private void Delete()
    {
        if (Refused("deleted", element => element.AllowDelete))
            return;
        // Connections that touch the node are removed first, so none is left naming a removed
        // module. ToList copies the matches because the list changes inside the loop.
        foreach (Connection connection in Holder.Connections.Where(c => c.InputModule == Selected || c.OutputModule == Selected).ToList())
            Holder.Connections.Remove(connection);
        Holder.Modules.Remove(Selected);
        ShowDocument();
    }

    // A new node of the selected node's type with the same editable properties.
    private void Copy()
    {
        if (Refused("copied", element => element.AllowCopy))
            return;
        // Converting the type gives a fresh node with a new Id, and for sub-circuit nodes a new
        // sub-circuit through Synchronize.
        Module copy = (Module)m_editor.Convert(Selected.DomNode.Type);
        // Only writable properties are copied. The copy joins the original's circuit without any
        // of its connections.
        foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(Selected.DomNode))
            if (!property.IsReadOnly)
                property.SetValue(copy.DomNode, property.GetValue(Selected.DomNode));
        Holder.Modules.Add(copy);
        ShowDocument();
    }

    private bool Refused(string action, Func<ElementType, bool> allowed)
    {
        // Gives a refusal when nothing is selected or when the type's flag forbids the action. For
        // example, an undeletable node named X gives "X cannot be deleted.", and the method then
        // returns true.
        string refusal = Selected == null ? "Select a node." : allowed(Element(Selected)) ? null : Selected.Name + " cannot be " + action + ".";
        if (refusal != null)
            m_messages.Items.Add(refusal);
        return refusal != null;
    }

    private void ValidateDocument()
    {
        // Clears earlier messages too, including refusals from other commands.
        m_messages.Items.Clear();
        PluginResult result = m_editor.Validate();
        // Validate returns null when no module reported anything, which is treated as no messages.
        foreach (PluginMessage message in result != null ? result.Fatals : Enumerable.Empty<PluginMessage>())
        {
            SubCircuit circuit = message.GetTag<Circuit>().As<SubCircuit>();
            Module module = message.GetTag<Module>();
            // Each line names the sub-circuit and module the message is tagged with, when it has
            // them.
            m_messages.Items.Add(message.Text + " In " + (circuit != null ? circuit.Name : "the document") + (module != null ? ", at " + module.Name : ""));
        }
        if (m_messages.Items.Count == 0)
            m_messages.Items.Add("Validation found no errors.");
    }

    private static ElementType Element(Module module)
    {
        // The display data tagged on the node type when it was registered.
        return module.DomNode.Type.GetTag<ElementType>();
    }

    private void ShowDocument()
    {
        // The selection is saved because clearing the tree drops it. AddCircuit selects the
        // matching new row again.
        Module selected = Selected;
        m_tree.Nodes.Clear();
        AddCircuit(m_tree.Nodes, m_editor.Document, selected);
        m_tree.ExpandAll();
    }

    // Each module with its pins and sub-circuit, then the connections.
    private void AddCircuit(TreeNodeCollection nodes, Circuit circuit, Module selected)
    {
        foreach (Module module in circuit.Modules)
        {
            // Rows show the Name with the Id in brackets.
            TreeNode node = nodes.Add(module.Name + " (" + module.Id + ")");
            node.Tag = module;
            if (module == selected)
                m_tree.SelectedNode = node;
            ElementType element = Element(module);
            foreach (ElementType.Pin pin in element.Inputs.Concat(element.Outputs))
                node.Nodes.Add((element.Inputs.Contains(pin) ? "in " : "out ") + pin.Index + " " + pin.Name + ": " + pin.PinType.GetType().Name);
            SubCircuit subCircuit = module.As<SubCircuitModuleType>()?.GetSubCircuit();
            if (subCircuit != null)
                AddCircuit(node.Nodes.Add(subCircuit.Name).Nodes, subCircuit, selected);
        }
        foreach (Connection connection in circuit.Connections)
            nodes.Add(connection.OutputModule.Name + " -> " + connection.InputModule.Name);
    }
}
