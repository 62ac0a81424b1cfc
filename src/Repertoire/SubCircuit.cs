namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// The circuit a sub-circuit module holds, with a name and a root module.
/// </summary>
public class SubCircuit : Circuit
{
    public string Name { get; set; }

    public Module Root { get; set; }
}
