/*
 * Shows a RegisterControl in a property-grid drop-down and returns the register that the control
 * holds when the drop-down closes. GetEditStyle makes the grid offer a drop-down arrow. EditValue
 * then gets the editor service, opens the control with the current value, and reads the result
 * back from it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Sce.Atf;
using Sce.Atf.Applications;
using Home.Editors.RepertoireEditor.Repertoire;
using Home.Editors.RepertoireEditor.Controls.Registers;
using Home.Editors.RepertoireEditor.Helpers;
using Home.Editors.RepertoireEditor.Repertoire.SchemaTypes;
using Home.Editors.RepertoireEditor.Runtime;
using Sce.Atf.Adaptation;

namespace Home.Editors.RepertoireEditor.Editors.TypeEditors
{
    class ClearRegisterTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService m_editorService;
        RepertoireConfig m_config;

        public ClearRegisterTypeEditor()
        {
            m_config = RepertoireConfig.GetInstance();
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The service is looked up again on every edit from the provider the grid passes in,
            // and stored in the field for this call.
            m_editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without an editor service, the property keeps the incoming value.
            object register = value;
            if (m_editorService != null)
            {
                // The control is created in SetRegister mode and is given the current property
                // value.
                RegisterControl control = new RegisterControl(RegisterControl.RegisterControlContext.SetRegister, value);
                // DropDownControl returns only when the drop-down closes, so the next line reads
                // the user's final choice.
                m_editorService.DropDownControl(control);
                register = control.Register;
            }
            return register;
        }
    }
}
