/*
 * Image keys kept as string constants and passed to RegisterImage by node types, such as the emote
 * context.
 */
namespace Home.Editors.RepertoireEditor;

static class Resources
{
    public const string BlendAnimationImage = "BlendAnimationImage";
    public const string RegionImage = "RegionImage";
    public const string EmoteList = "EmoteList";
    public const string LocomotionImage = "LocomotionImage";
}
