using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// The screen area in which a press fires the hook; a press outside it moves the player.
    /// </summary>
    public class TouchInputDetection : MonoBehaviour
    {
        /// <summary>
        /// The area in screen pixels, origin bottom left.
        /// </summary>
        public Rect area;

        /// <summary>
        /// The camera that shows the player.
        /// </summary>
        public Camera cam;

        /// <summary>
        /// The pointer is within the area.
        /// </summary>
        public bool inside
        {
            get { return area.Contains(Input.mousePosition); }
        }

        /// <summary>
        /// The pointer's world x.
        /// </summary>
        public float moveAmount
        {
            get { return cam.ScreenToWorldPoint(Input.mousePosition).x; }
        }
    }
}
