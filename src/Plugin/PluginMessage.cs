/*
 * A message with its text and level, plus at most one tag per type. GetTag gives null for a type
 * that was never set.
 */
using System;
using System.Collections.Generic;

namespace Home.Plugin;

/// <summary>
/// A reported message, tagged with the objects it concerns.
/// </summary>
public class PluginMessage
{
    private readonly Dictionary<Type, object> m_tags = new Dictionary<Type, object>();

    public readonly string Text;
    public readonly PluginResult.PluginLevel Level;

    public PluginMessage(string text, PluginResult.PluginLevel level)
    {
        Text = text;
        Level = level;
    }

    public void SetTag<T>(T tag)
    {
        // Keyed by the type argument, so setting a tag of the same type replaces the earlier one.
        m_tags[typeof(T)] = tag;
    }

    public T GetTag<T>() where T : class
    {
        object tag;
        m_tags.TryGetValue(typeof(T), out tag);
        return tag as T;
    }
}
