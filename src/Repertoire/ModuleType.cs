/*
 * Base for every node type. Subclasses first add pins and an image, and then RegisterType creates
 * the DomNodeType under BaseType. It tags the type with this instance, an ElementType and the grid
 * property descriptors, and adds the type to the palette. Nodes of the type get their own adapter
 * instances. Create names a new node, gives it an Id and calls Synchronize so subclasses can add
 * contents. Validate reports nothing unless overridden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Sce.Atf.Applications;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Editors.RepertoireEditor.Repertoire.Pins;
using Home.Plugin;
using PropertyDescriptor = Sce.Atf.Dom.PropertyDescriptor;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// Base of every node type: one instance registers it, each of its nodes gets another as adapter.
/// </summary>
public abstract class ModuleType : Module
{
    private readonly string m_typeName;
    private readonly string m_name;
    private readonly string m_description;
    private readonly PaletteCategory m_category;
    /// <summary>
    /// The ElementType receives these same lists, filled by the pin registration methods.
    /// </summary>
    private readonly List<ElementType.Pin> m_inputs = new List<ElementType.Pin>();
    private readonly List<ElementType.Pin> m_outputs = new List<ElementType.Pin>();
    /// <summary>
    /// Read when RegisterType builds the ElementType, so RegisterImage must be called before it.
    /// </summary>
    private string m_image;

    protected ModuleType(string typeName, string name, string description)
        : this(typeName, name, description, PaletteCategory.Repertoire)
    {
    }

    protected ModuleType(string typeName, string name, string description, PaletteCategory category)
    {
        m_typeName = typeName;
        m_name = name;
        m_description = description;
        m_category = category;
    }

    /// <summary>
    /// Copied into the ElementType at registration, so a later change does not reach a type that is
    /// already registered.
    /// </summary>
    public bool AllowCopy { get; set; } = true;

    public bool AllowDelete { get; set; } = true;

    /// <summary>
    /// Plain module type by default. Sub-circuit node types override this to use the sub-circuit
    /// module type.
    /// </summary>
    protected virtual DomNodeType BaseType
    {
        get { return Schema.moduleType.Type; }
    }

    public virtual DomNodeType RegisterType(XmlSchemaTypeLoader loader, IPaletteService paletteService, IPaletteClient client, ExtensionInfo extensionType, bool internalBuild)
    {
        DomNodeType type = new DomNodeType(m_typeName, BaseType);
        // The extension gives each node of this type its own instance of the subclass, which As
        // then finds.
        type.Define(extensionType);
        // Lets code holding any node reach the registering instance, as SubCircuitModuleType does
        // to find its root.
        type.SetTag<ModuleType>(this);
        type.SetTag(new ElementType(m_name, m_description, m_image, m_inputs, m_outputs, AllowCopy, AllowDelete));
        // Name is editable in the grid, and Id is registered read-only.
        type.SetTag(new PropertyDescriptorCollection(new PropertyDescriptor[]
        {
            CreateAttributePropertyDescriptor("Name", Schema.moduleType.labelAttribute, "Details", "The name of the module", false, null, null),
            CreateAttributePropertyDescriptor("Id", Schema.moduleType.nameAttribute, "Details", "The unique id of the module", true, null, null)
        }));
        // Groups the type under its category's name, "Repertoire" by default, with the client
        // serving labels and node creation.
        paletteService.AddItem(type, m_category.ToString(), client);
        return type;
    }

    protected ElementType.Pin RegisterInputPin(string name, PinType pinType, int index, bool allowFanIn, bool required)
    {
        m_inputs.Add(new ElementType.Pin(name, pinType, index, allowFanIn, required));
        // Returns the new pin so subclasses can keep it in static metadata.
        return m_inputs[m_inputs.Count - 1];
    }

    protected ElementType.Pin RegisterOutputPin(string name, PinType pinType, int index)
    {
        m_outputs.Add(new ElementType.Pin(name, pinType, index, true, false));
        return m_outputs[m_outputs.Count - 1];
    }

    protected void RegisterImage(string image)
    {
        m_image = image;
    }

    protected AttributeInfo CreateAttribute<T>(string name, string label)
    {
        // For example, CreateAttribute<float>("Threshold", ...) gives a float attribute named
        // Threshold.
        return new AttributeInfo(name, typeof(T));
    }

    protected PropertyDescriptor CreateAttributePropertyDescriptor(string name, AttributeInfo attributeInfo, string category, string description, bool isReadOnly, object editor, TypeConverter typeConverter)
    {
        return new AttributePropertyDescriptor(name, attributeInfo, category, description, isReadOnly, editor, typeConverter);
    }

    /// <summary>A new node of the type with that name, a fresh Id and its contents.</summary>
    public static ModuleType Create(DomNodeType type, string name)
    {
        // Gives the subclass adapter defined for the node type.
        ModuleType module = new DomNode(type).As<ModuleType>();
        module.Name = name;
        // The Id is the name, numbered when already taken: the first "Locomotion" stays as is, the
        // next becomes "Locomotion1", then "Locomotion2".
        module.Id = UniqueNameHelper.Namer.Name(name);
        // Runs after naming so subclasses can fill the node, such as with a sub-circuit.
        module.Synchronize();
        return module;
    }

    public Connection Connect(ElementType.Pin outPin, Module inputModule, ElementType.Pin inPin)
    {
        // The module this is called on is the output side. The connection is not added to any
        // circuit here.
        Connection connection = new DomNode(Schema.connectionType.Type).As<Connection>();
        connection.OutputModule = this;
        connection.OutputPin = outPin;
        connection.InputModule = inputModule;
        connection.InputPin = inPin;
        return connection;
    }

    public virtual void Synchronize()
    {
    }

    public virtual PluginResult Validate()
    {
        // Null means nothing to report.
        return null;
    }
}
