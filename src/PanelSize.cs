/*
 * Component whose only content is a public two-dimensional base size for a panel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class PanelSize : MonoBehaviour
    {
        public Vector2 BaseSize;
    }
}
