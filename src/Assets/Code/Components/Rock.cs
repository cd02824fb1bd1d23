/*
 * A rock pickup in three sizes. Its price and weight come from ItemsData according to rockType;
 * missing references are found by object name. Touching the hook marks it as grabbed and hands its
 * weight to the mechanism, and each frame it is pulled toward the hook. Touching the Player
 * restores the mechanism's default speed denominator, adds the price as gold, raises
 * PublicUserData.syncGoldUI and destroys the rock.
 */
using Assets.Code.Core.Data;
using UnityEngine;

namespace Assets.Code.Components
{
    public class Rock : MonoBehaviour
    {
        public RockType rockType;
        public enum RockType { Tiny, Medium, Big }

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
            // Each size reads its own price and weight; the three enum values are the only cases.
            switch (rockType)
            {
                case RockType.Tiny:
                    price = ItemsData.GetPrice_Rock_tiny();
                    weight = ItemsData.GetWeight_Rock_tiny();
                    break;
                case RockType.Medium:
                    price = ItemsData.GetPrice_Rock_med();
                    weight = ItemsData.GetWeight_Rock_med();
                    break;
                case RockType.Big:
                    price = ItemsData.GetPrice_Rock_big();
                    weight = ItemsData.GetWeight_Rock_big();
                    break;
            }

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

        // Gets attached to hook upon collision
        public void GetAttached()
        {
            // Velocity is reset to zero every call and the smoothing time is one frame, so the
            // rock snaps almost directly onto the hook.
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
                // The rock's weight becomes the mechanism's speed denominator for as long as it is
                // carried.
                hookMech.speedDenom = weight;
            }

            if (other.gameObject.name == "Player")
            {
                grabbed = false;
                hookMech.speedDenom = hookMech.speedDenomDefault;
                UserData.AddGold(price);
                // Lets PublicUserData animate the gold label and hold back win or loss until the
                // animation ends.
                publicUserData.syncGoldUI = true;
                Destroy(this.gameObject);
            }
        }
    }
}
