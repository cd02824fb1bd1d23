/*
 * EnableShake raises the flag, and each call to CameraShakeFx then pulls the UI camera's
 * orthographic size halfway toward 0.95 until it arrives there. Update is empty, so the shrink
 * advances only when CameraShakeFx is called.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class CameraShake : MonoBehaviour
    {
        [SerializeField] public Camera uiCam;

        [SerializeField] public bool shake;

        [SerializeField] public Vector2 limits;

        private float x_way;
        private float y_way;
        private int counter = 15;

        void Update()
        {
        }
        public void EnableShake()
        {
            shake = true;
        }
        public void CameraShakeFx()
        {
            if (shake)
            {
                float presentSize = uiCam.orthographicSize;
                float minSize = 0.95f;
                // Each call halves the gap to 0.95; for example, sizes of 1.0 go to 0.975 and then
                // to 0.9625.
                float sizeAtTime = Mathf.Lerp(presentSize, minSize, 0.5f);
                uiCam.orthographicSize = sizeAtTime;
                // Halving the last tiny gap can round back to the same value, so the size is
                // only compared approximately.
                if (Mathf.Approximately(uiCam.orthographicSize, minSize))
                    shake = false;
            }
            // This logs the flag on every call, whether or not the camera is shaking.
            Debug.Log(shake);
        }
    }
}
