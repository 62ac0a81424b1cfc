/*
 * Builds the repertoire's DOM node types in Initialize and keeps them in static nested classes.
 * These stay null until Initialize runs. Modules carry a name attribute and an id attribute.
 * Circuits and sub-circuits share the same module and connection child lists. Sub-circuit modules
 * derive from modules and add one sub-circuit child. Connection and register types define only
 * their adapters. The remaining nested classes hold only the type names that node type subclasses
 * register under.
 */
using System;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire.SchemaTypes;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// The repertoire's node types, their attributes and children, built by Initialize.
/// </summary>
public static class Schema
{
    public static void Initialize()
    {
        moduleType.Type = new DomNodeType("moduleType", null);
        // The label attribute is stored as "name" and the name attribute as "id". Module's Name
        // property uses the first and Id the second.
        moduleType.labelAttribute = Define(moduleType.Type, "name", typeof(string));
        moduleType.nameAttribute = Define(moduleType.Type, "id", typeof(string));

        connectionType.Type = new DomNodeType("connectionType", null);
        connectionType.Type.Define(new ExtensionInfo<Connection>());

        circuitType.Type = new DomNodeType("circuitType", null);
        circuitType.Type.Define(new ExtensionInfo<Circuit>());
        subCircuitType.Type = new DomNodeType("subCircuitType", null);
        subCircuitType.Type.Define(new ExtensionInfo<SubCircuit>());
        // True makes each child a list, while the sub-circuit child below holds a single node.
        circuitType.moduleChild = new ChildInfo("module", moduleType.Type, true);
        circuitType.connectionChild = new ChildInfo("connection", connectionType.Type, true);
        foreach (DomNodeType type in new[] { circuitType.Type, subCircuitType.Type })
        {
            // Both types get the same child infos, so Circuit's list adapters work the same over
            // the document and over a sub-circuit.
            type.Define(circuitType.moduleChild);
            type.Define(circuitType.connectionChild);
        }

        // Derives from the module type, so these nodes also have name and id.
        subCircuitModuleType.Type = new DomNodeType("subCircuitModuleType", moduleType.Type);
        subCircuitModuleType.subCircuitChild = new ChildInfo("subCircuit", subCircuitType.Type, false);
        subCircuitModuleType.Type.Define(subCircuitModuleType.subCircuitChild);

        registerType.Type = new DomNodeType("registerType", null);
        registerType.Type.Define(new ExtensionInfo<RegisterType>());
    }

    private static AttributeInfo Define(DomNodeType type, string name, Type valueType)
    {
        AttributeInfo info = new AttributeInfo(name, valueType);
        type.Define(info);
        return info;
    }

    public static class moduleType { public static DomNodeType Type; public static AttributeInfo labelAttribute, nameAttribute; }
    public static class connectionType { public static DomNodeType Type; }
    public static class circuitType { public static DomNodeType Type; public static ChildInfo moduleChild, connectionChild; }
    public static class subCircuitType { public static DomNodeType Type; }
    public static class subCircuitModuleType { public static DomNodeType Type; public static ChildInfo subCircuitChild; }
    public static class registerType { public static DomNodeType Type; }
    /// <summary>
    /// Type names only. The node types under these names are created when the module classes
    /// register.
    /// </summary>
    public static class blendAnimationListType { public const string typeName = "blendAnimationListType"; }
    public static class EmoteRegionModuleType { public const string typeName = "EmoteRegionModuleType"; }
    public static class EmoteContextListSubCircuitType { public const string typeName = "EmoteContextListSubCircuitType"; }
    public static class EmoteRegionSubCircuit { public const string typeName = "EmoteRegionSubCircuitType"; }
    public static class locomotionFacadeType { public const string typeName = "locomotionFacadeType"; }
    public static class emoteContextListModuleType { public const string typeName = "emoteContextListModuleType"; }
    public static class emoteContextSubCircuitType { public const string typeName = "emoteContextSubCircuitType"; }
    public static class locomotionListModuleType { public const string typeName = "locomotionListModuleType"; }
    public static class locomotionModuleType { public const string typeName = "locomotionModuleType"; }
}
