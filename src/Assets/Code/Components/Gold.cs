/*
 * Gold pickup: Init reads price and weight from ItemsData and fills missing scene references by
 * name, Update makes the item trail the hook once grabbed, and reaching the Player adds the price
 * through UserData.AddGold and flags the gold display for resync.
 */
using UnityEngine;
using Assets.Code.Core.Data;

namespace Assets.Code.Components
{
    public class Gold : MonoBehaviour 
	{
		public enum GoldType
		{
			Tiny,
			Medium,
			Big
		}

		public GoldType goldType;
		[HideInInspector] public int price;
		[HideInInspector] public int weight;

		public HookMechanism hookMech;
		public PublicUserData publicUserData;
		
		public Transform hook;
		public Transform hookLocater;

		private bool grabbed;
		private Transform myTR;

		void Start()
		{
			Init();
		}

		void Update()
		{
			GetAttached();
		}

		void Init()
		{
			switch (goldType)
			{
				case GoldType.Tiny:
				{
					price = ItemsData.GetPrice_Gold_tiny();
					weight = ItemsData.GetWeight_Gold_tiny();
				}
				break;

				case GoldType.Medium:
				{
					price = ItemsData.GetPrice_Gold_med();
					weight = ItemsData.GetWeight_Gold_med();
				}
				break;

				case GoldType.Big:
				{
					price = ItemsData.GetPrice_Gold_big();
					weight = ItemsData.GetWeight_Gold_big();
				}
				break;
			}

			// Looks for an object named hook, unlike Collectible's hookNormal; lookups need active
			// objects with these exact names.
			if(hook == null)
				hook = GameObject.Find("hook").GetComponent<Transform>();
			if(hookMech == null)
				hookMech = GameObject.Find("Mechanism").GetComponent<HookMechanism>();
			if(hookLocater == null)
				hookLocater = GameObject.Find("hook_locater").GetComponent<Transform>();
			if(publicUserData == null)
				publicUserData = GameObject.Find("PublicUserData").GetComponent<PublicUserData>();

			myTR = transform;
		}

		public void GetAttached()
		{
			// Fresh zero velocity each frame, so the item follows the hook position without
			// carrying momentum.
			Vector2 velocity = new Vector2(0,0);
			
			if(grabbed == true)
			{
				Vector2 target = hook.position;
				myTR.position = Vector2.SmoothDamp(myTR.position, target, ref velocity, Time.deltaTime);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.gameObject.name == "hook")
			{
				grabbed = true;
				// The hook mechanism takes the gold's weight while it is carried and goes back to
				// its default on delivery.
				hookMech.speedDenom = weight;
			}

			if(other.gameObject.name == "Player")
			{
				grabbed = false;

				hookMech.speedDenom = hookMech.speedDenomDefault;
				UserData.AddGold(price);
				publicUserData.syncGoldUI = true;

				Destroy(gameObject);
			}
		}
	}
}
