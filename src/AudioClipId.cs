/*
 * Sound identifiers; each value's integer is the index into AudioManager.clips.
 */
namespace TimeManagerEngine
{
    public enum AudioClipId
    {
        sound_portal
    }
}
