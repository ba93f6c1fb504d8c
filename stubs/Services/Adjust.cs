// Stand-in for the Adjust attribution SDK's types (com.adjust.sdk) that the game's IAdjust
// interface names; nothing implements IAdjust, so they carry nothing.
namespace com.adjust.sdk
{
    public class AdjustConfig
    {
    }

    public class AdjustEvent
    {
    }

    public class AdjustAttribution
    {
    }
}
