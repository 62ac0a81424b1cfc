/*
 * Property-grid drop-down editor for a language value. It fills a list box with the languages from
 * the application settings and preselects the current value. Clicking an item closes the
 * drop-down, and that item is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Home.Object;

namespace Home.Editors.RepertoireEditor.Controls.Manifest;

/// <summary>
/// Drop-down property editor that offers the supported languages.
/// </summary>
class RegionTypeEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
        // Without the editor service there is nowhere to show the drop-down, so the value is
        // returned unchanged.
        if (editorService == null)
            return value;

        ListBox languages = new ListBox();
        languages.Items.AddRange(ObjectManager.SupportedLanguages);
        languages.SelectedItem = value;
        // Closing the drop-down ends the DropDownControl call below, which waits until then.
        languages.Click += delegate { editorService.CloseDropDown(); };
        editorService.DropDownControl(languages);
        // With no item selected, the old value is kept.
        return languages.SelectedItem ?? value;
    }
}
