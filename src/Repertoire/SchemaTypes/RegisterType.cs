using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire.SchemaTypes;

public class RegisterType : DomNodeAdapter
{
    /// <summary>
    /// A plain property, not a node attribute.
    /// </summary>
    public string Name { get; set; }
}
