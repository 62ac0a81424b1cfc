/*
 * Palette groups, whose names become the palette category labels.
 */
namespace Home.Editors.RepertoireEditor.Repertoire;

public enum PaletteCategory
{
    Repertoire,
    Emote
}
