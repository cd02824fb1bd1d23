using System.Collections;
using UnityEngine;

namespace Assets.Code.Components
{
    /// <summary>
    /// Fires the active hook from its rest point along the mechanism's aim, turns it back at its
    /// reach or when it touches an item, and pulls it home at its speed divided by speedDenom.
    /// Every collectible the magnet hook has touched is drawn to it.
    /// </summary>
    public class HookMechanism : MonoBehaviour
    {
        /// <summary>
        /// The active hook.
        /// </summary>
        public GameObject hook;

        /// <summary>
        /// The hooks: [0] the normal hook, [1] the magnet hook.
        /// </summary>
        public GameObject[] hooks;

        /// <summary>
        /// Divides the pull speed; a grabbed item sets it to its weight.
        /// </summary>
        public int speedDenom = 1;

        /// <summary>
        /// The divisor restored when an item is delivered or destroyed.
        /// </summary>
        public int speedDenomDefault = 1;

        /// <summary>
        /// The hook is out.
        /// </summary>
        [HideInInspector]
        public bool grab;

        /// <summary>
        /// The hook is going out.
        /// </summary>
        [HideInInspector]
        public bool dive;

        /// <summary>
        /// The hook is coming back.
        /// </summary>
        [HideInInspector]
        public bool pull;

        /// <summary>
        /// The player may fire; off while the hooks are being swapped.
        /// </summary>
        [HideInInspector]
        public bool canControl;

        /// <summary>
        /// The screen area in which a press fires the hook.
        /// </summary>
        public TouchInputDetection tDetection;

        /// <summary>
        /// Units per second of the empty hook.
        /// </summary>
        public float speed = 8f;

        /// <summary>
        /// How far the hook goes before it turns back.
        /// </summary>
        public float reach = 10f;

        private Vector3 restOffset;

        #region Unity Messages
        void Start()
        {
            restOffset = hook.transform.position - transform.position;
            canControl = true;
        }

        void Update()
        {
            Vector3 restPoint = transform.position + restOffset;

            if (canControl && !grab && Input.GetMouseButtonDown(0) && tDetection.inside)
            {
                grab = true;
                dive = true;
            }

            if (dive)
            {
                hook.transform.position += transform.rotation * Vector3.down * speed * Time.deltaTime;
                if ((hook.transform.position - restPoint).magnitude >= reach)
                {
                    TurnBack();
                }
            }
            else if (pull)
            {
                hook.transform.position = Vector3.MoveTowards(hook.transform.position, restPoint, speed / speedDenom * Time.deltaTime);
                if (hook.transform.position == restPoint)
                {
                    pull = false;
                    grab = false;

                    HookNormal claw = hook.GetComponent<HookNormal>();
                    if (claw)
                    {
                        claw.CloseOnDemand();
                    }
                }
            }

            // Items the magnet has touched keep coming to it, even once it has been swapped out.
            foreach (Collectible collectible in FindObjectsOfType<Collectible>())
            {
                collectible.GetAttracted(hooks[1].transform);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends a diving hook back.
        /// </summary>
        public void TurnBack()
        {
            if (dive)
            {
                dive = false;
                pull = true;
            }
        }

        /// <summary>
        /// Waits a frame, then puts newHook in the place of the active hook.
        /// </summary>
        public IEnumerator SwapHook(GameObject newHook)
        {
            canControl = false;

            yield return null;

            hook.SetActive(false);
            newHook.SetActive(true);
            hook = newHook;

            canControl = true;
        }
        #endregion
    }
}
