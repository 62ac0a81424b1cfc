// Namespaces only named by usings.
namespace Home.Editors.RepertoireEditor.Controls.events
{
}

namespace Sce.Atf.Rendering
{
}
