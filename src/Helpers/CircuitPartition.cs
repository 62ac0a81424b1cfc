using System.Drawing;

namespace Home.Editors.RepertoireEditor.Helpers;

/// <summary>
/// Splits an area into a grid of cells and hands out the free cells of a column from the top.
/// </summary>
public class CircuitPartition
{
    private readonly Size m_cell;
    private readonly int[] m_used;

    public CircuitPartition(Size area, int columns, int rows)
    {
        m_cell = new Size(area.Width / columns, area.Height / rows);
        m_used = new int[columns];
    }

    public Point Request(int column)
    {
        return new Point(column * m_cell.Width, m_used[column]++ * m_cell.Height);
    }
}
