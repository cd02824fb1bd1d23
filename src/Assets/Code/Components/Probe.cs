/*
 * Watches for collectibles entering its 2D trigger and tells the attached HookNormal to open.
 * Entering sets hasDetected; any exit clears it along with the stored collider and radius.
 */
using UnityEngine;

namespace Assets.Code.Components
{
    public class Probe : MonoBehaviour
    {
        public bool hasDetected;

        public Collider2D detectedCollider;

        public float detectedRadius;

        public HookNormal hook;

        // Use this for initialization
        void Start()
        {
            if(!hook)
            {
                Debug.LogWarning("Hook is not attached");
                return;
            }
        }

        //Opens the hook when a collectible is probed
        void OnTriggerEnter2D(Collider2D other)
        {
            // isOpen is set right after OpenSpecial starts, so later collectibles that enter while
            // the hook is open do not start it again.
            if ((other.gameObject.tag == "Collectible") && (hook.isOpen == false))
            {
                StartCoroutine(hook.OpenSpecial(other, 0.025f));
                hook.isOpen = true;
                
                hasDetected = true;
            }                   
        }

        void OnTriggerExit2D(Collider2D other)
        {
            detectedCollider = null;
            detectedRadius = 0;
            hasDetected = false;
        }

        void InformHook()
        {
        }
    }

}
