// Stand-in for the outside framework's document object model: typed nodes with attributes,
// children, a parent and adapters, and the property descriptors that edit them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Sce.Atf.Adaptation;

namespace Sce.Atf.Dom;

/// <summary>
/// This is an empty class in this stub; ATF's XmlSchemaTypeLoader reads XML schema files into node
/// types.
/// </summary>
public class XmlSchemaTypeLoader { }

public class Attribute { }

public class AttributeInfo
{
    public readonly string Name;
    public readonly Type Type;
    public readonly object DefaultValue;

    public AttributeInfo(string name, Type type)
    {
        Name = name;
        Type = type;
        DefaultValue = type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}

public class ChildInfo
{
    public readonly string Name;

    /// <summary>
    /// Only the name is kept here; ATF's ChildInfo also records the child type and whether it is a
    /// list.
    /// </summary>
    public ChildInfo(string name, DomNodeType type, bool isList) => Name = name;
}

/// <summary>An adapter type that each node of the type gets.</summary>
public abstract class ExtensionInfo
{
    internal abstract DomNodeAdapter Create();
}

public class ExtensionInfo<T> : ExtensionInfo where T : DomNodeAdapter, new()
{
    internal override DomNodeAdapter Create() => new T();
}

public class DomNodeType
{
    private readonly List<object> m_infos = new List<object>();
    private readonly Dictionary<Type, object> m_tags = new Dictionary<Type, object>();

    public DomNodeType(string name, DomNodeType baseType)
    {
        Name = name;
        BaseType = baseType;
    }

    public string Name { get; }
    public DomNodeType BaseType { get; }
    internal IEnumerable<ExtensionInfo> Extensions => m_infos.OfType<ExtensionInfo>();

    public void Define(AttributeInfo info) => m_infos.Add(info);
    public void Define(ChildInfo info) => m_infos.Add(info);
    public void Define(ExtensionInfo info) => m_infos.Add(info);

    /// <summary>The attribute of that name, of this type or a base type; null if none.</summary>
    public AttributeInfo GetAttributeInfo(string name) =>
        m_infos.OfType<AttributeInfo>().FirstOrDefault(a => a.Name == name) ?? BaseType?.GetAttributeInfo(name);

    public void SetTag<T>(T tag) => m_tags[typeof(T)] = tag;
    public T GetTag<T>() where T : class => m_tags.TryGetValue(typeof(T), out object tag) ? tag as T : null;
}

/// <summary>A node. A property grid sees the property list tagged on its type.</summary>
public class DomNode : CustomTypeDescriptor
{
    private readonly Dictionary<object, object> m_values = new Dictionary<object, object>();
    private readonly List<DomNodeAdapter> m_adapters = new List<DomNodeAdapter>();

    /// <summary>Creates one adapter per extension of the type and its base types, then tells each its node.</summary>
    public DomNode(DomNodeType type)
    {
        Type = type;
        for (DomNodeType t = type; t != null; t = t.BaseType)
            m_adapters.AddRange(t.Extensions.Select(e => e.Create()));
        foreach (DomNodeAdapter adapter in m_adapters)
            adapter.SetNode(this);
    }

    public DomNodeType Type { get; }
    public DomNode Parent { get; private set; }
    internal IEnumerable<DomNodeAdapter> NodeAdapters => m_adapters;

    public object GetAttribute(AttributeInfo info) => m_values.TryGetValue(info, out object value) ? value : info.DefaultValue;
    public void SetAttribute(AttributeInfo info, object value) => m_values[info] = value;

    public DomNode GetChild(ChildInfo info) => m_values.TryGetValue(info, out object child) ? (DomNode)child : null;

    /// <summary>
    /// ATF's SetChild takes null to remove the child and throws for a list ChildInfo; here null
    /// throws because Parent is set on it, and list infos are not checked.
    /// </summary>
    public void SetChild(ChildInfo info, DomNode child)
    {
        child.Parent = this;
        m_values[info] = child;
    }

    /// <summary>
    /// Any ChildInfo gets a list here, whereas ATF's GetChildList throws when the ChildInfo is not
    /// a list.
    /// </summary>
    public IList<DomNode> GetChildList(ChildInfo info)
    {
        if (!m_values.TryGetValue(info, out object list))
            m_values[info] = list = new ChildList(this);
        return (IList<DomNode>)list;
    }

    public T As<T>() where T : class => Adapters.As<T>(this);

    public override PropertyDescriptorCollection GetProperties() => Type.GetTag<PropertyDescriptorCollection>() ?? PropertyDescriptorCollection.Empty;
    public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes) => GetProperties();
    public override object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd) => this;

    /// <summary>Children whose Parent is set as they go in and cleared as they go out.</summary>
    private class ChildList : Collection<DomNode>
    {
        private readonly DomNode m_parent;

        public ChildList(DomNode parent) => m_parent = parent;

        protected override void InsertItem(int index, DomNode item)
        {
            item.Parent = m_parent;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }
}

/// <summary>Gives a node its behaviour; a node has one per extension of its type.</summary>
public abstract class DomNodeAdapter
{
    public DomNode DomNode { get; private set; }

    internal void SetNode(DomNode node)
    {
        DomNode = node;
        OnNodeSet();
    }

    protected virtual void OnNodeSet() { }

    public T As<T>() where T : class => Adapters.As<T>(this);
    public bool Is<T>() where T : class => Adapters.Is<T>(this);
}

/// <summary>A node's child list seen as a list of adapters.</summary>
public class DomNodeListAdapter<T> : IEnumerable<T> where T : DomNodeAdapter
{
    private readonly IList<DomNode> m_nodes;

    public DomNodeListAdapter(DomNode node, ChildInfo childInfo) => m_nodes = node.GetChildList(childInfo);

    public int Count => m_nodes.Count;
    public void Add(T item) => m_nodes.Add(item.DomNode);
    public bool Remove(T item) => m_nodes.Remove(item.DomNode);
    public IEnumerator<T> GetEnumerator() => m_nodes.Select(node => node.As<T>()).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public abstract class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
{
    protected PropertyDescriptor(string name, System.Attribute[] attributes) : base(name, attributes) { }
}

/// <summary>Property that reads and writes an attribute of the component's node, with its editor.</summary>
public class AttributePropertyDescriptor : PropertyDescriptor
{
    private readonly AttributeInfo m_info;
    private readonly bool m_isReadOnly;
    private readonly object m_editor;

    public AttributePropertyDescriptor(string name, AttributeInfo attributeInfo, string category, string description, bool isReadOnly, object editor, TypeConverter typeConverter)
        : base(name, new System.Attribute[] { new CategoryAttribute(category), new DescriptionAttribute(description) })
    {
        m_info = attributeInfo;
        m_isReadOnly = isReadOnly;
        m_editor = editor;
    }

    public override Type ComponentType => typeof(DomNode);
    public override bool IsReadOnly => m_isReadOnly;
    public override Type PropertyType => m_info.Type;
    public override object GetEditor(Type editorBaseType) => editorBaseType.IsInstanceOfType(m_editor) ? m_editor : base.GetEditor(editorBaseType);
    public override object GetValue(object component) => component.As<DomNode>().GetAttribute(m_info);

    public override void SetValue(object component, object value)
    {
        component.As<DomNode>().SetAttribute(m_info, value);
        OnValueChanged(component, EventArgs.Empty);
    }

    public override bool CanResetValue(object component) => false;
    public override void ResetValue(object component) { }
    public override bool ShouldSerializeValue(object component) => false;
}
