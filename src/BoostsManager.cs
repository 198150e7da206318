/*
 * Scene singleton holding the work speed multiplier; 1 means no boost.
 */
namespace TimeManagerEngine
{
    public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
    {
        public float WorkSpeedCoeff = 1f;   // без бустов 1
    }
}
