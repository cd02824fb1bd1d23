/*
 * Tilts the ship around z to follow the Orientor's angle, scaled by rotationBias and mirrored.
 * Without an assigned Orientor, setup stops early and Update never rotates.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class ShipOrientation : MonoBehaviour
    {
        public Orientor orientor;

        [Range(0.5f, 0.75f)]
        public float rotationBias;

        private GameObject GO;
        private Transform TF;
        private Quaternion shipRot;

        private bool isInitialized;

        private void Start()
        {
            Initialize();
        }

        private void Initialize()
        {
            if (!orientor)
            {
                Debug.Log("Orientor game object is not assigned");
                return;
            }
            GO = gameObject;
            TF = transform;
            isInitialized = true;
        }

        private void Update()
        {
            if (isInitialized == true)
            {
                float zOrientationAngle = orientor.GetOrientationAngle();
                // Negated and scaled; for example, an angle of 40 with a bias of 0.5 gives a z
                // rotation of -20 degrees.
                shipRot = Quaternion.Euler(new Vector3(0f, 0f, -zOrientationAngle * rotationBias));
       
                TF.rotation = shipRot;
            }
        }
    }
}
