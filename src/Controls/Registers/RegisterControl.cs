/*
 * List box of the register names from the configuration, with the incoming register's name
 * selected. Each selection change replaces Register with a new register node that holds only the
 * chosen name.
 */
using System;
using System.Windows.Forms;
using Sce.Atf.Dom;
using Home.Editors.RepertoireEditor.Repertoire;
using Home.Editors.RepertoireEditor.Repertoire.SchemaTypes;
using Home.Editors.RepertoireEditor.Runtime;

namespace Home.Editors.RepertoireEditor.Controls.Registers;

/// <summary>
/// Lists the configured registers with the incoming one chosen; picking one sets Register.
/// </summary>
public class RegisterControl : ListBox
{
    public enum RegisterControlContext
    {
        SetRegister
    }

    public RegisterControl(RegisterControlContext context, object value)
    {
        Items.AddRange(RepertoireConfig.GetInstance().Registers);
        SelectedItem = (value as RegisterType)?.Name;
        // Register is assigned after the selection, so it ends as the incoming object even if
        // selecting raised the change handler below.
        Register = value as RegisterType;
    }

    public RegisterType Register { get; private set; }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        base.OnSelectedIndexChanged(e);
        // A fresh register node is built on every change rather than the old one being edited.
        Register = new DomNode(Schema.registerType.Type).As<RegisterType>();
        Register.Name = (string)SelectedItem;
    }
}
