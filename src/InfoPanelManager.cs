/*
 * Scene singleton that shows one info panel at a time: Show records the object and activates
 * infoPanel, and Hide clears both; infoPanel must be assigned first.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class InfoPanelManager : wqLocalSingletonBehaviour<InfoPanelManager>
    {
        public GameObject infoPanel;
        public BaseMapObject shownObject;

        public void ShowInfoPanel(BaseMapObject obj)
        {
            shownObject = obj;
            infoPanel.SetActive(true);
        }

        public void HideInfoPanel()
        {
            shownObject = null;
            infoPanel.SetActive(false);
        }
    }
}
