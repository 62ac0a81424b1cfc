/*
 * Adapter holding a connection's output module and pin and its input module and pin.
 */
using Sce.Atf.Dom;

namespace Home.Editors.RepertoireEditor.Repertoire;

public class Connection : DomNodeAdapter
{
    public Module OutputModule { get; set; }

    public ElementType.Pin OutputPin { get; set; }

    public Module InputModule { get; set; }

    public ElementType.Pin InputPin { get; set; }
}
