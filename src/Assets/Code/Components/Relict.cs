/*
 * A diamond pickup that takes its price and weight from ItemsData and, when they are not assigned,
 * finds the hook, mechanism and PublicUserData by object name. Once grabbed, it follows the hook
 * every frame. On reaching the Player, it adds its price as gold, asks PublicUserData to animate
 * the gold label, and destroys itself.
 */
using Assets.Code.Core.Data;
using UnityEngine;

namespace Assets.Code.Components
{
    public class Relict : MonoBehaviour
    {
        [HideInInspector]
        public int price;
        [HideInInspector]
        public int weight;

        public HookMechanism hookMech;
        public PublicUserData publicUserData;

        public Transform hook;
        public Transform hookLocater;

        private bool grabbed = false;
        Transform myTR;

        private void Start()
        {
            Init();
        }

        private void Update()
        {
            GetAttached();
        }

        private void Init()
        {
            price = ItemsData.GetPrice_Diamond();
            weight = ItemsData.GetWeight_Diamond();

            if (hook == null)
            {
                hook = GameObject.Find("hook").GetComponent<Transform>();
            }

            if (hookMech == null)
            {
                hookMech = GameObject.Find("Mechanism").GetComponent<HookMechanism>();
            }

            if (hookLocater == null)
            {
                hookLocater = GameObject.Find("hook_locater").GetComponent<Transform>();
            }

            if (publicUserData == null)
            {
                publicUserData = GameObject.Find("PublicUserData").GetComponent<PublicUserData>();
            }

            myTR = this.transform;
        }

        public void GetAttached()
        {
            // Velocity restarts at zero every frame and smoothTime is one frame's duration, so the
            // diamond closes on the hook almost at once rather than easing.
            Vector2 velocity = new Vector2(0f, 0f);

            if (grabbed)
            {
                Vector2 target = hook.position;
                myTR.position = Vector2.SmoothDamp(myTR.position, target, ref velocity, Time.deltaTime);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.name == "hook")
            {
                grabbed = true;
                // The diamond's weight replaces the mechanism's speed denominator while it is
                // carried; the default is restored on delivery.
                hookMech.speedDenom = weight;
            }

            if (other.gameObject.name == "Player")
            {
                grabbed = false;
                hookMech.speedDenom = hookMech.speedDenomDefault;
                UserData.AddGold(price);
                publicUserData.syncGoldUI = true;
                Destroy(this.gameObject);
            }
        }
    }
}
