/*
 * Display and editing data for one node type: name, description, image, input and output pins, and
 * whether copying and deleting are allowed. ModuleType builds one per type and tags it on the node
 * type.
 */
using System.Collections.Generic;
using Home.Editors.RepertoireEditor.Repertoire.Pins;

namespace Home.Editors.RepertoireEditor.Repertoire;

/// <summary>
/// How a node type shows: name, description, image, pins, and if it may be copied or deleted.
/// </summary>
public class ElementType
{
    public readonly string Name;
    public readonly string Description;
    public readonly string Image;
    /// <summary>
    /// The pin lists are stored as passed, not copied, so they are the same lists the registering
    /// ModuleType fills.
    /// </summary>
    public readonly IList<Pin> Inputs;
    public readonly IList<Pin> Outputs;
    public readonly bool AllowCopy;
    public readonly bool AllowDelete;

    public ElementType(string name, string description, string image, IList<Pin> inputs, IList<Pin> outputs, bool allowCopy, bool allowDelete)
    {
        Name = name;
        Description = description;
        Image = image;
        Inputs = inputs;
        Outputs = outputs;
        AllowCopy = allowCopy;
        AllowDelete = allowDelete;
    }

    /// <summary>
    /// A pin's name, type, index and the flags set when it is registered. Output pins are always
    /// registered with fan-in allowed and not required.
    /// </summary>
    public class Pin
    {
        public readonly string Name;
        public readonly PinType PinType;
        public readonly int Index;
        public readonly bool AllowFanIn;
        public readonly bool Required;

        public Pin(string name, PinType pinType, int index, bool allowFanIn, bool required)
        {
            Name = name;
            PinType = pinType;
            Index = index;
            AllowFanIn = allowFanIn;
            Required = required;
        }
    }
}
