/*
 * Scene singleton that remembers the selected map object; SelectObject replaces it, and null is
 * allowed.
 */
namespace TimeManagerEngine
{
    public class GameLogicManager : wqLocalSingletonBehaviour<GameLogicManager>
    {
        public BaseMapObject selectedObject;

        public void SelectObject(BaseMapObject obj)
        {
            selectedObject = obj;
        }
    }
}
