/*
 * A map object type with no behaviour beyond BaseMapObject.
 */
namespace TimeManagerEngine
{
    public class Troll : BaseMapObject
    {
    }
}
