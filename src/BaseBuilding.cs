/*
 * A building type that adds nothing to BaseMapObject; Hall derives from it.
 */
namespace TimeManagerEngine
{
    public class BaseBuilding : BaseMapObject
    {
    }
}
