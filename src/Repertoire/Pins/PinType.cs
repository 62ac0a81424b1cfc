/*
 * Marker classes for pin kinds that carry no data, only their type.
 */
namespace Home.Editors.RepertoireEditor.Repertoire.Pins;

public abstract class PinType { }

public class AnimationPin : PinType { }

public class EmotePin : PinType { }

public class EmoteRegionPin : PinType { }

public class StatePin : PinType { }
