// Stand-in for the outside framework's palette.
using System;
using System.Windows.Forms;

namespace Sce.Atf.Applications;

public interface IPaletteService
{
    void AddItem(object item, string categoryName, IPaletteClient client);
}

/// <summary>Describes its palette items and turns a chosen one into an object.</summary>
public interface IPaletteClient
{
    void GetInfo(object item, ItemInfo info);
    object Convert(object item);
}

public class ItemInfo
{
    public string Label;
    public string Description;
}

/// <summary>Tree of the palette items under their categories, labelled by their clients.</summary>
public class PaletteService : TreeView, IPaletteService
{
    public void AddItem(object item, string categoryName, IPaletteClient client)
    {
        ItemInfo info = new ItemInfo();
        client.GetInfo(item, info);
        TreeNode node = (Nodes[categoryName] ?? Nodes.Add(categoryName, categoryName)).Nodes.Add(info.Label);
        node.ToolTipText = info.Description;
        node.Tag = Tuple.Create(item, client);
        ShowNodeToolTips = true;
    }

    /// <summary>Hands the chosen item to its client; null when no item is chosen.</summary>
    public object ConvertSelected() => SelectedNode?.Tag is Tuple<object, IPaletteClient> chosen ? chosen.Item2.Convert(chosen.Item1) : null;
}
