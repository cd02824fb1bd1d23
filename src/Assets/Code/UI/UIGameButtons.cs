namespace Assets.Code.UI
{ 
    using UnityEngine;
    using Assets.Code.Core.Data;
    using Assets.Code.Core;
    using Assets.Code.Components;

    /// <summary>
    /// Power-up bar: each button spends one stored item, labels show counts, and the magnet hook
    /// shows a fading countdown.
    /// </summary>
    public class UIGameButtons : MonoBehaviour 
    {
	    /// <summary>
	    /// The buttons of powerups.
	    /// </summary>
	    public UIButton extraTime, laser, magneticHook, luckRocks, luckGold, luckBox;

	    /// <summary>
	    /// The labels of powerups.
	    /// </summary>
	    public UILabel extraTimeLabel, laserLabel, magneticHookLabel, luckRocksLabel, luckGoldLabel, luckBoxLabel, timerLabel;

	    /// <summary>
	    /// The forbidden signs of LuckRocks, LuckGold, LuckBox.
	    /// </summary>
	    public UISprite luckRocksForbidden, luckGoldForbidden, luckBoxForbidden;
	
	    /// <summary>
	    /// The magnet hook BG.
	    /// </summary>
	    public GameObject magnetHookState;

	    /// <summary>
	    /// The state timer that will be shown at the MagnetHook BG.
	    /// </summary>
	    public UILabel magnetHStateTimeLabel;
	
	    /// <summary>
	    /// The FX Object which is a templete for FX effect of shinning
	    /// </summary>
	    public GameObject fx, shineFX;
	
	    /// <summary>
	    /// The hook mechanism.
	    /// </summary>
	    public HookMechanism hookMech;

	    /// <summary>
	    /// The public user data.
	    /// </summary>
	    public PublicUserData publicUserData;
	
	    /// <summary>
	    /// The laser instance.
	    /// </summary>
	    public Laser laserInst;
	
	    #region Private Members

	    /// <summary>
	    /// The number of loops to wait before calling the method
	    /// </summary>
	    private int delay = 40; 

	    /// <summary>
	    /// If initialized.
	    /// </summary>
	    private bool isInitialized;

	    /// <summary>
	    /// The counter.
	    /// </summary>
	    private int counter;
	    
        /// <summary>
        /// Opacity of the magnet background, kept in step with time by ShowStateOfMagnet.
        /// </summary>
        private float alpha = 1f;
	    /// <summary>
	    /// Seconds left on the magnet hook; reset to 10 once the normal hook is back.
	    /// </summary>
	    private float time = 10f;
    	
	    /// <summary>
	    /// The show state magnet.
	    /// </summary>
	    private bool showStateMagnet;
	    
        /// <summary>
        /// Each luck boost can be used once per level; these flags block reuse and match the
        /// forbidden signs.
        /// </summary>
        private bool wasStonesPriceIncreased;
	    private bool wasGoldPriceIncreased;
	    private bool wasBoxPriceIncreased;
	    #endregion
    	

        #region Derivative From MonoBehavior
        private void Start()
	    {
		    Initialize();
		    
            UpdateButtonsLabels();

		    wasStonesPriceIncreased = false;
		    luckRocksForbidden.gameObject.SetActive(false);
    		
		    wasGoldPriceIncreased = false;
		    luckGoldForbidden.gameObject.SetActive(false);
    		
		    wasBoxPriceIncreased = false;
		    luckBoxForbidden.gameObject.SetActive(false);
    		
		    // Counts are refreshed every delay frames rather than every frame; Start has already
		    // filled them once.
		    counter = delay;
        }

        void Update()
        {
     
   		    if( isInitialized )
		    {
			    // Counted in frames, so the refresh interval in seconds depends on frame rate.
			    counter--;
			    if(counter <= 0)
			    {	
				    UpdateButtonsLabels();
				    counter = delay;
			    }
			    ShowStateOfMagnet( magnetHookState, magnetHStateTimeLabel );
		    }
	    }
	    #endregion
        
        #region User Input


        /// <summary>
        /// Called when [press extra time button].
        /// </summary>
        public void UseTime()
        {
                // The item is only spent when at least one is stored, so the count never goes
                // below zero.
                if (isInitialized && UserData.GetItemAmount("pu_time") > 0)
			        {
 				        UserData.ReduceItemAmount("pu_time");

				        publicUserData.AddTime();

				        SpawnEffect(timerLabel.transform, ItemsData.GetTimeToAdd(), new Vector2(0.015f, 0.015f), '+'); // shows the amount of time that was added to the timer
			        }

        }
	
        /// <summary>
        /// Activate magnet hook.
        /// </summary>
        public void ActivateMagnetHook()
        {
            // Refused while the magnet is active or the hook is pulling or diving, so the swap
            // never interrupts a throw.
            if (isInitialized && !showStateMagnet && !hookMech.pull && !hookMech.dive && UserData.GetItemAmount("pu_magnet") > 0)
			{
				UserData.ReduceItemAmount("pu_magnet");
	
				showStateMagnet = true;
				StartCoroutine(hookMech.SwapHook(hookMech.hooks[1])); // becouse swaping the hook at the start of a scene wont work. needs at least 2 loops(at the start we have 1 loop)
			}

        }
	
        /// <summary>
        /// Shots the object.
        /// </summary>
        public void ShotObject()
        {
            // Needs a current laser target; the target must carry a Collectible component.
            if (isInitialized && laserInst.target && UserData.GetItemAmount("pu_lazer") > 0)
			{
				UserData.ReduceItemAmount("pu_lazer");
	
				StartCoroutine(laserInst.target.GetComponent<Collectible>().ShotTheObjectWithLaser());
			}
        }

        /// <summary>
        /// Increases the price for rocks.
        /// </summary>
        public void IncreasePriceForRocks()
        {
            if (!wasStonesPriceIncreased && UserData.GetItemAmount("pu_luck_rock") > 0)
			{
				wasStonesPriceIncreased = true;
	
				LevelObjectives levelObjectives = (LevelObjectives)FindObjectOfType(typeof(LevelObjectives));
	
				// Runs before the item is spent; a failure here leaves the stored count unchanged.
				ItemsData.InreaseValueOfRocks(levelObjectives.Collectibles, this);
	
				UserData.ReduceItemAmount("pu_luck_rock");
	
				luckRocksForbidden.gameObject.SetActive(true);
			}

        }

        public void IncreasePriceForGold()
        {
            if (!wasGoldPriceIncreased && UserData.GetItemAmount("pu_luck_gold") > 0)
			{
				wasGoldPriceIncreased = true;
	
				LevelObjectives levelObjectives = (LevelObjectives)FindObjectOfType(typeof(LevelObjectives));

				ItemsData.InreaseValueOfGold(levelObjectives.Collectibles, this);
	
				UserData.ReduceItemAmount("pu_luck_gold");

				luckGoldForbidden.gameObject.SetActive(true);
			}

        }

        /// <summary>
        /// Increases the price for box.
        /// </summary>
        public void IncreasePriceForBox()
        {
            if (!wasBoxPriceIncreased && UserData.GetItemAmount("pu_luck_box") > 0)
			{
				wasBoxPriceIncreased = true;

                LevelObjectives levelObjectives = (LevelObjectives)FindObjectOfType(typeof(LevelObjectives));

                Debug.Log(levelObjectives.gameObject.name);

                // A return value of 1 means no box is present; the flag stays set, so the boost is
                // blocked for this level but no item is spent.
                if (ItemsData.InreaseValueOfBox(levelObjectives.Collectibles, this) == 1) // if there is no box
				{ // and with the power up there is no sense to think we will have a box later
					return ;
				}

				UserData.ReduceItemAmount("pu_luck_box");
	
				luckBoxForbidden.gameObject.SetActive(true);
			}
        }
        #endregion

        #region WorkFunctions
        /// <summary>
        /// Updates the amount labels of the powerup buttons.
        /// </summary>
        private void UpdateButtonsLabels()
        {
            extraTimeLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_time"));
            laserLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_lazer"));
            magneticHookLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_magnet"));
            luckRocksLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_luck_rock"));
            luckGoldLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_luck_gold"));
            luckBoxLabel.text = string.Format("{0}", UserData.GetItemAmount("pu_luck_box"));
        }

        /// <summary>
        /// Stops at the first missing reference and leaves isInitialized false, which disables
        /// Update and the time, magnet and laser buttons. The luck buttons do not check it.
        /// </summary>
        private void Initialize()
		{
			if(!laserInst)
			{
				Debug.LogException(new System.NullReferenceException("Laser is missing"));
				return;
			}
			if(!publicUserData){
				Debug.LogException(new System.NullReferenceException("Public user data is missing"));
				return;
			}
			if(!extraTime){
				Debug.LogException(new System.NullReferenceException("Extra time button is missing"));
				return;
			}
			if(!extraTimeLabel){
				Debug.LogException(new System.NullReferenceException("Extra time label object is missing"));
				return;
			}
			if(!magnetHookState){
				Debug.LogException(new System.NullReferenceException("Magnet hook state object is missing"));
				return;
			}
			if(!magneticHookLabel){
				Debug.LogException(new System.NullReferenceException("Magnet hook label object is missing"));
				return;
			}
			if(!laser){
				Debug.LogException(new System.NullReferenceException("Laser button is missing"));
				return;
			}
			if(!laserLabel){
				Debug.LogException(new System.NullReferenceException("Laser label object is missing"));
				return;
			}
			isInitialized = true;
			// The magnet background is only hidden once every check passes.
			magnetHookState.gameObject.SetActive(false);
		}
	
        /// <summary>
        /// Shines the effect.
        /// </summary>
        /// <param name='pos'>
        /// Position.
        /// </param>
        public void ShineEffect(Transform pos)
        {
			GameObject tmp = Instantiate(shineFX, pos.position, Quaternion.identity) as GameObject;
			
			// z of -1 places the effect in front of the UI at the same x and y.
			tmp.transform.position = new Vector3(pos.position.x, pos.position.y, -1);

			Destroy(tmp, 1);
			
		}
	
        /// <summary>
        /// Spawns the effect.
        /// </summary>
        /// <param name='t'>
        /// T.
        /// </param>
        /// <param name='num'>
        /// Number.
        /// </param>
        /// <param name='size'>
        /// Size.
        /// </param>
        /// <param name='sign'>
        /// Sign.
        /// </param>
        public void SpawnEffect(Transform t, float num, Vector2 size, char sign)
        {
			GameObject tmp = Instantiate(fx, t.position, Quaternion.identity) as GameObject;
			
			tmp.GetComponent<TextMesh>().offsetZ = -1;

			tmp.GetComponent<TextMesh>().text = string.Format("{0} {1}", sign, num);
			
			tmp.GetComponent<TextMesh>().fontSize = 80;
			
			tmp.transform.localScale = new Vector3(size.x, size.y, 1);
			
			// Zero gravity and a small impulse make the text drift down and to the right until it
			// is destroyed after one second.
			tmp.AddComponent<Rigidbody2D>();
			tmp.rigidbody2D.gravityScale = 0;
			tmp.rigidbody2D.AddForce(new Vector2(0.01f, -0.01f), ForceMode2D.Impulse);
			
			Destroy(tmp, 1);
		}

        /// <summary>
        /// Shows the state of magnet.
        /// </summary>
        /// <param name='magnetSprite'>
        /// Magnet sprite.
        /// </param>
        private void ShowStateOfMagnet(GameObject magnetSprite, UILabel itsTimer)
        {
            if (showStateMagnet)
			{
				magnetSprite.gameObject.SetActive(true);

				time -= Time.deltaTime;

				// The label stops at 0 while the reset waits for the hook to be idle.
				if(time >= 0)
					itsTimer.text = string.Format(": {0}", (int)time);

				// Maps time 10 to 0 onto opacity 1 to 1/11, e.g. time 4.5 gives 5.5 / 11 = 0.5.
				alpha = (time + 1) / 11f;

				magnetSprite.transform.GetChild(0).GetComponent<UISprite>().color = new Color(1, 1, 1, alpha);

				if (time <= 0)
				{
					magnetSprite.gameObject.SetActive(false);
					
					// If the hook is busy when time runs out, the reset is retried each frame
					// until the hook becomes idle; time keeps falling below zero meanwhile.
					if(!hookMech.pull && !hookMech.dive){
						StartCoroutine(hookMech.SwapHook(hookMech.hooks[0]));
						showStateMagnet = false;
						time = 10;
						alpha = 1;
					}
				}
			}
        }
        #endregion
    }
}
