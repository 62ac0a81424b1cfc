using System.Drawing;
using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// A node of a circuit: its Name (label), unique Id and position.
/// </summary>
public class Module : DomNodeAdapter
{
    public string Name
    {
        get { return (string)DomNode.GetAttribute(Schema.moduleType.labelAttribute); }
        set { DomNode.SetAttribute(Schema.moduleType.labelAttribute, value); }
    }

    public string Id
    {
        get { return (string)DomNode.GetAttribute(Schema.moduleType.nameAttribute); }
        set { DomNode.SetAttribute(Schema.moduleType.nameAttribute, value); }
    }

    public Point Position { get; set; }
}
