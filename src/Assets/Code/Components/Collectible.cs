/*
 * Configures one collectible from its inspector-chosen category and subtype, then runs its
 * behaviour in play: carried by the hook, pulled by a magnet, charged by the laser, or, for the
 * explosive kind, destroying nearby collectibles. Start runs Init, which sets price, weight,
 * sprite, collider radius, name and tag and fills missing scene references, then rolls a rotation
 * and freezes the explosive trigger's target list after one second. OnTriggerEnter2D sets the
 * grabbed and noticedByMagnet flags read by GetAttached and GetAttracted, and Update drives the
 * laser expand effect. Reaching the Player pays out and destroys the item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Code.Core.Data;

namespace Assets.Code.Components
{
    /// <summary>
    /// ExecuteInEditMode makes Start, and so Init, run in the editor too, so sprite, collider
    /// radius, name and tag follow the chosen type while a level is edited.
    /// </summary>
    [ExecuteInEditMode]
	public class Collectible : MonoBehaviour
    {
		public bool isEditor;
		
		/// <summary>
		/// The category decides which subtype enum Init reads; Init then sets every other subtype
		/// field to None.
		/// </summary>
		public enum CollectibleType
		{
			GoldType,
			RockType,
			DiamondType,
			ScrapType,
			EnergyStoneType,
			BoxType,

			ExplosiveType
		}
		public CollectibleType collectibleType;

		public enum GoldType 
		{
			Tiny,
			Medium,
			Big,

			None
		}
		public GoldType goldType;

		/// <summary>
		/// Indexed by GoldType order (Tiny 0, Medium 1, Big 2), so both gold arrays need at least
		/// three entries; rocks follow the same order, and the scrap arrays need five.
		/// </summary>
		public Sprite[] goldSprites;
		public float[] goldCollierSize; 

		public enum RockType
		{
			Tiny,
			Medium,
			Big,

            None
		}
        public RockType rockType;
        
		public Sprite[]	rockSprites;
		public float[] rockCollierSize;

		public enum DiamondType
		{
			Normal,

            None
		}
        public DiamondType diamondType;

		public Sprite diamondSprite;
		public float diamondColliderSize;

		public enum ScrapType
		{
		    Type0,
			Type1,
			Type2,
			Type3,
			Type4,

			None
		}
        public ScrapType scrapType;

		public Sprite[]	scrapSprites;
		public float[] scrapCollierSize;

		public enum EnergyStoneType
		{
			Red,
			Green,
			Blue,

			None
		}
		public EnergyStoneType energyStoneType;

		/// <summary>
		/// Indexed Red 0, Green 1, Blue 2, while all three stones share one collider size.
		/// </summary>
		public Sprite[] energyStoneSprites;
		public float energyStoneColliderSize;

		public enum BoxType
		{
			Box,

			None
		}
		public BoxType boxType;

		public Sprite boxSprite;
		public float boxColliderSize;

		/// <summary>
		/// Angles in degrees around z; DiceRotation picks one at random, so the array must hold at
		/// least one entry.
		/// </summary>
		public float[] randomRotations;

        public enum ExplosiveType
        {
			Radiation,
		
			None
        }
		public ExplosiveType explosiveType;

		public Sprite explosiveSprite;
		public float explosiveColliderSize;
		/// <summary>
		/// CreateExplosiveTrigger points this at the very list the trigger fills, so entries the
		/// trigger adds or removes show up here.
		/// </summary>
		public List<Collider2D> objectsToExplode;
		public GameObject explosiveTrigger;
		/// <summary>
		/// Aimer instances spawned when targets are locked, destroyed when the explosion sequence
		/// ends.
		/// </summary>
		private List<GameObject> _aimers = new List<GameObject>();
		public GameObject Aimer;

		/// <summary>
		/// Together with the next flag, keeps the explosion sequence from running twice or locking
		/// onto targets twice.
		/// </summary>
		private bool lockedOnTargets;
		private bool explodedTheStudd;

		/// <summary>
		/// Filled by Init from ItemsData; price is added to the player's gold on delivery and
		/// weight is handed to the hook mechanism while carried.
		/// </summary>
		[ShowOnly] public int price;
		[ShowOnly] public int weight;

        public HookMechanism hookMech;
		public PublicUserData publicUserData;
		public Laser laser;
		public CameraShake camShake;
		public Transform hook;
		public Transform hookLocater;
		/// <summary>
		/// Point a grabbed item follows; GetAttracted replaces it with the magnet's transform.
		/// </summary>
		public Transform slot;
		public Probe probe;

		public GameObject explosion;

		private string itemTag;
		private bool grabbed;
		private bool noticedByMagnet;
		private Transform myTR;
		private Sprite sprite;
		private float colliderRadius;
		/// <summary>
		/// Set by ShotTheObjectWithLaser and cleared by ChargeAndExpand once the scale reaches its
		/// end value.
		/// </summary>
		private bool expand;

		/// <summary>
		/// Init must run before the coroutine starts, because for explosives it builds the trigger
		/// that the coroutine later freezes.
		/// </summary>
		void Start()
		{
			Init();
			isEditor = false;
			DiceRotation();
			StartCoroutine(DisableExplosiveTrigger());
		}

		void Update()
		{
			// Does nothing until a laser hit sets expand; 0.25 is the share of the remaining
			// colour and scale gap closed each frame.
			ChargeAndExpand(0.25f);
			GetAttached();
		}

		/// <summary>
		/// Each category branch checks only its own subtype; if that subtype is None, price,
		/// weight, sprite and radius keep whatever they held before.
		/// </summary>
		void Init()
		{
			if(collectibleType == CollectibleType.GoldType)
			{
				if(goldType == GoldType.Tiny)
				{
					price = ItemsData.GetPrice_Gold_tiny();
					weight = ItemsData.GetWeight_Gold_tiny();
					sprite = goldSprites[0];
					colliderRadius = goldCollierSize[0];

					gameObject.name = "gold_tiny";
				}
				if(goldType == GoldType.Medium)
				{
					price = ItemsData.GetPrice_Gold_med();
					weight = ItemsData.GetWeight_Gold_med();
					sprite = goldSprites[1];
					colliderRadius = goldCollierSize[1];

					gameObject.name = "gold_medium";
				}
				if(goldType == GoldType.Big)
				{
					price = ItemsData.GetPrice_Gold_big();
					weight = ItemsData.GetWeight_Gold_big();
					sprite = goldSprites[2];
					colliderRadius = goldCollierSize[2];

					gameObject.name = "gold_big";
				}

				rockType = RockType.None;
				diamondType = DiamondType.None;
				scrapType = ScrapType.None;
				energyStoneType = EnergyStoneType.None;
				explosiveType = ExplosiveType.None;
				boxType = BoxType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.RockType)
			{
				if(rockType == RockType.Tiny)
				{
					price = ItemsData.GetPrice_Rock_tiny();
					weight = ItemsData.GetWeight_Rock_tiny();
					sprite = rockSprites[0];
					colliderRadius = rockCollierSize[0];

					gameObject.name = "rock_tiny";
				}
				if(rockType == RockType.Medium)
				{
					price = ItemsData.GetPrice_Rock_med();
					weight = ItemsData.GetWeight_Rock_med();
					sprite = rockSprites[1];
					colliderRadius = rockCollierSize[1];

					gameObject.name = "rock_medium";
				}
				if(rockType == RockType.Big)
				{
					price = ItemsData.GetPrice_Rock_big();
					weight = ItemsData.GetWeight_Rock_big();
					sprite = rockSprites[2];
					colliderRadius = rockCollierSize[2];

					gameObject.name = "rock_big";
				}

				goldType = GoldType.None;
				diamondType = DiamondType.None;
				scrapType = ScrapType.None;
				energyStoneType = EnergyStoneType.None;
				explosiveType = ExplosiveType.None;
				boxType = BoxType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.DiamondType)
			{
				if(diamondType == DiamondType.Normal)
				{
					price = ItemsData.GetPrice_Diamond();
					weight = ItemsData.GetWeight_Diamond();
					sprite = diamondSprite;
					colliderRadius = diamondColliderSize;

					gameObject.name = "diamond";
				}

				goldType = GoldType.None;
				rockType = RockType.None;
				scrapType = ScrapType.None;
				energyStoneType = EnergyStoneType.None;
				explosiveType = ExplosiveType.None;
				boxType = BoxType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.ScrapType)
			{
				// All five scrap variants read the same price and weight getters; only the sprite
				// and radius index differ.
				if(scrapType == ScrapType.Type0)
				{
					price = ItemsData.GetPrice_ScrapType0();
					weight = ItemsData.GetWeight_ScrapTypes();
					sprite = scrapSprites[0];
					colliderRadius = scrapCollierSize[0];

					gameObject.name = "scrapType0";
				}
				if(scrapType == ScrapType.Type1)
				{
					price = ItemsData.GetPrice_ScrapType0();
					weight = ItemsData.GetWeight_ScrapTypes();
					sprite = scrapSprites[1];
					colliderRadius = scrapCollierSize[1];

					gameObject.name = "scrapType1";
				}
				if(scrapType == ScrapType.Type2)
				{
					price = ItemsData.GetPrice_ScrapType0();
					weight = ItemsData.GetWeight_ScrapTypes();
					sprite = scrapSprites[2];
					colliderRadius = scrapCollierSize[2];

					gameObject.name = "scrapType2";
				}
				if(scrapType == ScrapType.Type3)
				{
					price = ItemsData.GetPrice_ScrapType0();
					weight = ItemsData.GetWeight_ScrapTypes();
					sprite = scrapSprites[3];
					colliderRadius = scrapCollierSize[3];

					gameObject.name = "scrapType3";
				}
				if(scrapType == ScrapType.Type4)
				{
					price = ItemsData.GetPrice_ScrapType0();
					weight = ItemsData.GetWeight_ScrapTypes();
					sprite = scrapSprites[4];
					colliderRadius = scrapCollierSize[4];

					gameObject.name = "scrapType4";
				}

				goldType = GoldType.None;
				rockType = RockType.None;
				diamondType = DiamondType.None;
				energyStoneType = EnergyStoneType.None;
				explosiveType = ExplosiveType.None;
				boxType = BoxType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.EnergyStoneType)
			{
				// Energy stones carry no price; their value is counted through the stone counters
				// when they reach the Player.
				if(energyStoneType == EnergyStoneType.Red)
				{
					price = 0;
					weight = ItemsData.GetEnergyStoneWeight();
					sprite = energyStoneSprites[0];
					colliderRadius = energyStoneColliderSize;

					gameObject.name = "energyStone_Red";
				}
				if(energyStoneType == EnergyStoneType.Green)
				{
					price = 0;
					weight = ItemsData.GetEnergyStoneWeight();
					sprite = energyStoneSprites[1];
					colliderRadius = energyStoneColliderSize;

					gameObject.name = "energyStone_Green";
				}
				if(energyStoneType == EnergyStoneType.Blue)
				{
					price = 0;
					weight = ItemsData.GetEnergyStoneWeight();
					sprite = energyStoneSprites[2];
					colliderRadius = energyStoneColliderSize;

					gameObject.name = "energyStone_Blue";
				}

				goldType = GoldType.None;
				rockType = RockType.None;
				diamondType = DiamondType.None;
				scrapType = ScrapType.None;
				explosiveType = ExplosiveType.None;
				boxType = BoxType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.BoxType)
			{
				if(boxType == BoxType.Box)
				{
					price = ItemsData.GetBoxPrice();
					weight = ItemsData.GetBoxWeight();
					sprite = boxSprite;
					colliderRadius = boxColliderSize;

					gameObject.name = "box";
				}

				goldType = GoldType.None;
				rockType = RockType.None;
				diamondType = DiamondType.None;
				scrapType = ScrapType.None;
				explosiveType = ExplosiveType.None;
				energyStoneType = EnergyStoneType.None;

				gameObject.tag = "Collectible";
			}

			else if(collectibleType == CollectibleType.ExplosiveType)
			{
				// The explosive gets a fixed weight of 1 and no price.
				if(explosiveType == ExplosiveType.Radiation)
				{
					price = 0;
					weight = 1;
					sprite = explosiveSprite;
					colliderRadius = explosiveColliderSize;

					gameObject.name = "explosive";

                    // Clears this item's own ExplosiveTrigger, if it has one, before making a new
                    // one.
                    DestroyExplosiveTrigger();
					// Because the old child trigger was destroyed immediately, the field tests
					// false inside CreateExplosiveTrigger and a fresh trigger is built.
					explosiveTrigger = CreateExplosiveTrigger();
				}

				goldType = GoldType.None;
				rockType = RockType.None;
				diamondType = DiamondType.None;
				scrapType = ScrapType.None;
				energyStoneType = EnergyStoneType.None;
				boxType = BoxType.None;

				// Tagged Explosive rather than Collectible, so ExplosiveTrigger, which registers
				// only Collectible tags, never lists another explosive as a target.
				gameObject.tag = "Explosive";
			}

			// Missing references are looked up by exact object name; GameObject.Find returns only
			// active objects, and the chained GetComponent throws if nothing is found.
			if(hook == null)
				hook = GameObject.Find("hookNormal").GetComponent<Transform>();
			if(hookMech == null)
				hookMech = GameObject.Find("Mechanism").GetComponent<HookMechanism>();
			if(hookLocater == null)
				hookLocater = GameObject.Find("hook_locater").GetComponent<Transform>();
			if(publicUserData == null)
				publicUserData = GameObject.Find("PublicUserData").GetComponent<PublicUserData>();
			if(slot == null)
				slot = GameObject.Find("Slot").GetComponent<Transform>();
			if(laser == null)
				laser = GameObject.Find("Laser").GetComponent<Laser>();
			if(!camShake)
				camShake = GameObject.Find("Camera").GetComponent<CameraShake>();
			if(!probe)
				probe = GameObject.Find("Probe").GetComponent<Probe>();

			myTR = transform;

			// The same object needs a SpriteRenderer and a CircleCollider2D.
			gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
			gameObject.GetComponent<CircleCollider2D>().radius = colliderRadius;
		}
		void DiceRotation()
		{
			// The int overload of Random.Range excludes its upper bound, so with four angles the
			// index runs 0 to 3.
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, randomRotations[Random.Range(0, randomRotations.Length)]));
		}
		/// <summary>
		/// After one second the trigger stops accepting new entries, so the target list holds what
		/// overlapped it at placement; exits can still remove entries.
		/// </summary>
		IEnumerator DisableExplosiveTrigger()
		{
			yield return new WaitForSeconds(1.0F);

			if(explosiveTrigger)
			{
				explosiveTrigger.GetComponent<ExplosiveTrigger>().registeredTheObjects = true;
			}
		}
		GameObject CreateExplosiveTrigger()
		{
            // Unity treats a destroyed object as false here, so a trigger removed by
            // DestroyExplosiveTrigger counts as absent.
            if(!gameObject.GetComponent<Collectible>().explosiveTrigger)
            {
                GameObject _triggerObject = Instantiate(Resources.Load("Helpers/explosiveTrigger")) as GameObject;
                _triggerObject.transform.parent = gameObject.transform;
                _triggerObject.transform.position = transform.position;
                // The blast reach is this radius, 1.5 in the trigger's local space.
                _triggerObject.GetComponent<CircleCollider2D>().radius = 1.5F;
                _triggerObject.GetComponent<CircleCollider2D>().isTrigger = true;
                objectsToExplode = new List<Collider2D>();
                // Shares the trigger's list instead of copying it.
                objectsToExplode = _triggerObject.GetComponent<ExplosiveTrigger>().collidersInRange;
                return _triggerObject;
            }
            else
            {
                // When a trigger already exists and the scene holds more than one, every
                // ExplosiveTrigger found is destroyed, not only this item's, and the stored field
                // is returned.
                ExplosiveTrigger[] allTriggers = FindObjectsOfType<ExplosiveTrigger>();

                if(allTriggers != null && allTriggers.GetLength(0) > 1)
                {
                    foreach (var trigger in allTriggers)
                    {
                        DestroyImmediate(trigger.gameObject);
                    }
                }

                if(allTriggers != null)
                    Debug.Log(allTriggers.Length);
                return explosiveTrigger;
            }
		}
		void DestroyExplosiveTrigger()
		{
            // FindObjectsOfType returns active objects only, and only triggers parented directly
            // to this item are removed. DestroyImmediate takes effect at once and works in edit
            // mode, where Destroy cannot be used.
            ExplosiveTrigger[] allTriggers = FindObjectsOfType<ExplosiveTrigger>();

            if(allTriggers != null && allTriggers.GetLength(0) > 0)
            {
                foreach (var trigger in allTriggers)
                {
                    if(trigger.transform.parent == transform)
                        DestroyImmediate(trigger.gameObject);
                }
            }
        }
		public void GetAttached()
		{
			// velocity is a fresh zero each call, so no momentum carries over; with the smooth
			// time equal to the frame time the item closes most of the gap to slot every frame.
			Vector2 velocity = new Vector2(0,0);
			
			if(grabbed == true)
			{
				Vector2 target = new Vector2(slot.position.x, slot.position.y);
				myTR.position = Vector2.SmoothDamp(myTR.position, target, ref velocity, Time.deltaTime);
			}	
		}
		/// <summary>
		/// explodedTheStudd makes later starts end at once. Sequence: own blast effect for 20
		/// frames (about a third of a second at 60 fps) with the sprite hidden, an Aimer on each
		/// live target, a 0.6 second pause, then a blast on and destruction of each target still
		/// present, and finally this item.
		/// </summary>
		public IEnumerator ExplodeTheShitAround()
		{
			int timer = 0;

			if(!explodedTheStudd)
            {
                explodedTheStudd = true;
                GameObject _selfExpl = Instantiate(explosion) as GameObject;
				gameObject.GetComponent<SpriteRenderer>().enabled = false;
				_selfExpl.transform.position = transform.position;

				while(timer < 20)
				{
					timer++;
					yield return null;
				}
				
				Destroy(_selfExpl);

				if(!lockedOnTargets)
				{
					foreach (var collider in objectsToExplode)
					{
						// The null test catches targets already destroyed, and inactive ones are
						// skipped.
						if(collider)
						{
							if(collider.gameObject.activeSelf)
							{
                                GameObject _aimer = Instantiate(Aimer) as GameObject;
                                _aimer.transform.position = gameObject.transform.position;
						        _aimer.GetComponent<Target>().target = collider.transform;
							    _aimers.Add(_aimer);
							}
							
						}
					}
					
					lockedOnTargets = true;
				}

				yield return new WaitForSeconds(0.6F);
				
				// The list is read again after the pause, so targets destroyed or removed by the
				// trigger in the meantime are skipped.
				foreach (var collider in objectsToExplode)
				{
					if(collider)
					{
						if(collider.gameObject.activeSelf)
						{
							Debug.Log("Detonate! >:D");
							GameObject _explos = Instantiate(explosion) as GameObject;
							_explos.transform.position = collider.transform.position;
							Destroy(_explos, 1.0F);

							Destroy(collider.gameObject);
						}
					}
				}

				foreach (var aimer in _aimers)
				{
					Destroy(aimer, 0.1F);
				}
				
				Destroy(gameObject);
			}
		}
		/// <summary>
		/// Acts only after a hookMagnet contact set noticedByMagnet; each call moves the item 10
		/// percent of the remaining way to t, for example from 2 units away to 1.8.
		/// </summary>
		public void GetAttracted(Transform t)
		{
			if(noticedByMagnet == true)
			{
				slot = t;
			
				Vector2 currentPos = transform.position;
				Vector2 slotPos = slot.position;
				Vector2 newPos = Vector2.Lerp(currentPos, slotPos, 0.1F);

				myTR.position = newPos;
			}
		}
		/// <summary>
		/// The hook rotation is captured once; each frame the item turns 10 percent of the
		/// remaining angle, and the loop ends when Unity's approximate quaternion equality holds.
		/// </summary>
		IEnumerator AlignToHook(Collider2D hook)
		{
			Quaternion hookRotation = hook.transform.rotation;
			Quaternion myRotation = transform.rotation;
			
			while(transform.rotation != hookRotation)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, hookRotation, 0.1F);
				yield return null;
			}
		}
		/// <summary>
		/// Contacts are told apart by object name, so the hook, magnet and Player objects must keep
		/// these exact names.
		/// </summary>
		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.gameObject.name == "hookNormal" && collectibleType != CollectibleType.ExplosiveType)
			{
				grabbed = true;
				
				// While carried, the hook mechanism's speedDenom takes the item's weight; delivery
				// or Explode restores the default.
				hookMech.speedDenom = weight;

				laser.target = gameObject.transform;

				StartCoroutine(AlignToHook(other));

				probe.enabled = false;
			}
			
			if(other.gameObject.name == "hookMagnet" && collectibleType != CollectibleType.ExplosiveType 
			    && collectibleType != CollectibleType.EnergyStoneType)
			{
				Debug.Log("noticed hook magnet by: " + gameObject.name);
				noticedByMagnet = true;
			}
			
			if(collectibleType == CollectibleType.ExplosiveType)
			{
				// && binds before ||, so this fires on contact with hookMagnet or hookNormal.
				if(other.gameObject.name == "hookMagnet" || other.gameObject.name == "hookNormal" && other.gameObject.name != "Probe")
				{
					Debug.Log("OUCH!");
					StartCoroutine(ExplodeTheShitAround());
				}
			}

			// Delivery releases the hook, flags the gold and stone displays for resync, adds price
			// (0 for stones) and raises the stone counter matching the colour before the item is
			// destroyed.
			if(other.gameObject.name == "Player")
			{
				probe.enabled = true;
				grabbed = false;

				hookMech.speedDenom = hookMech.speedDenomDefault;
				publicUserData.syncGoldUI = true;
				publicUserData.syncStones = true;
				
				publicUserData.gold += price;

				if(collectibleType == CollectibleType.EnergyStoneType)
				{
					if(energyStoneType == EnergyStoneType.Red)
						publicUserData.redStoneToAdd++;
					if(energyStoneType == EnergyStoneType.Green)
						publicUserData.greenStoneToAdd++;
					if(energyStoneType == EnergyStoneType.Blue)
						publicUserData.blueStoneToAdd++;
				}
					
				laser.target = null;
				Destroy(gameObject);
			}
		}
		void SnapInEditor()
		{
			// System.Math.Round defaults to round-half-to-even, so 0.25 snaps to 0.2 and 1.234 to
			// 1.2.
			float snapX = (float)System.Math.Round(myTR.position.x, 1);
			float snapY = (float)System.Math.Round(myTR.position.y, 1);
			float snapZ = (float)System.Math.Round(myTR.position.z, 1);
			Vector3 snap = new Vector3(snapX, snapY, snapZ);
			myTR.position = snap;
			
		}	
		void Explode()
		{
			// Does nothing unless an explosion prefab is set and the item is on the hook; then it
			// restores hook speed, clears the laser target, closes the hook and removes itself,
			// leaving the effect for one second.
			if(explosion && grabbed)
            {
                GameObject _explos = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
				hookMech.speedDenom = hookMech.speedDenomDefault;
				laser.target = null;
				hook.GetComponent<HookNormal>().CloseOnDemand();

				Destroy(gameObject);
				Destroy(_explos, 1);
			}
		}
		/// <summary>
		/// The 0.33 second wait sits between flagging the laser shot and starting the expand effect
		/// that ends in Explode.
		/// </summary>
		public IEnumerator ShotTheObjectWithLaser()
		{
			laser.shotTheBastard = true;

			yield return new WaitForSeconds(0.33F);

			expand = true;
		}
		void ChargeAndExpand(float speed)
		{
			if(expand)
			{
				Color startColor = gameObject.GetComponent<SpriteRenderer>().color;
				Color endColor = new Color(0, 0, 1, 1);

				Color newColor = Color.Lerp(startColor, endColor, speed);

				gameObject.GetComponent<SpriteRenderer>().color = newColor;

				// The int overload gives a whole angle from 0 to 89, rerolled each frame so the
				// item jitters.
				float randomRot = Random.Range(0, 90);

				Quaternion quatRot = Quaternion.Euler(new Vector3(0, 0, randomRot));

				transform.rotation = quatRot;

				// The two-argument constructor leaves z at 0, so z also shrinks toward 0.
				Vector3 endScale = new Vector3(0.42F, 0.42F);

				Vector3 newScale = Vector3.Lerp(transform.localScale, endScale, speed);

				transform.localScale = newScale;

				// Vector3 equality is approximate; starting from scale (1,1,1) the gap shrinks by
				// a quarter each frame and falls within tolerance after about 40 frames, which
				// then calls Explode.
				if(transform.localScale == endScale)
				{
					expand = false;

					Explode();
				}
			}
		}
	}
}
