/*
 * Each frame, this stores the 2D distance to the target in the public distance field. When attract
 * is set and the target is tagged "Collectible", it stretches the LineRenderer from this object to
 * the target and scrolls the line's texture.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class Attractor : MonoBehaviour
    {
        [SerializeField] public Transform target;

        [SerializeField] public float distance;
        [SerializeField] public bool attract = false;
        /// <summary>
        /// Fetched from the same GameObject in Start, and SnapToTarget uses it without a null
        /// check.
        /// </summary>
        private LineRenderer lineRend;
        public float distanceMin = 0.1f;
        public float attractionLineSpeed = 10.0f;
        /// <summary>
        /// This offset keeps growing for as long as attraction lasts and is never reset.
        /// </summary>
        private float offsetX = 0.0f;
        void Start()
        {
            lineRend = this.gameObject.GetComponent<LineRenderer>();
        }

        void Update()
        {
            distance = this.GetDistance();
            SnapToTarget();
        }

        private float GetDistance()
        {
            if (target)
            {
                // The Vector2 positions drop z, so depth does not add to the distance.
                Vector2 myPosition = this.transform.position;
                Vector2 targetPosition = target.position;
                return Vector2.Distance(myPosition, targetPosition);
            }
            else
            {
                // With no target the distance reads as zero.
                return 0.0F;
            }
        }

        void SnapToTarget()
        {
            if (target && target.gameObject.tag == "Collectible" && attract)
            {
                // At a speed of 10 and 60 fps, the offset grows by about 0.167 per frame.
                offsetX += Time.deltaTime * attractionLineSpeed;
                lineRend.SetPosition(0, this.transform.position);
                lineRend.SetPosition(1, target.position);
                lineRend.SetWidth(0.2F, 0.1F);
                lineRend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, 0));
            }
        }
    }
}
