using UnityEngine;

namespace Assets.Code.Components
{
    /* 1. Handles Move / MoveCheck / Grounding    
    */

    public class PlayerController : MonoBehaviour
    {
        //--------Public Variables--------------
        public float moveSpeed = 2f;        //constant speed for moving the player - could affect grounding
        public float interpTime = 2f;       //this smoothes the motion - basically the time it takes for it to achieve moveSpeed
        public float heightBias = 0.1f;     //adjust player's grounding
        public float mobileMoveSpeed = 3f;  
        public Controls controls;
        [HideInInspector]
        public bool isPlayerMoving;         //this information is needed elsewhere..

        public Horizon horizon;             //we need to detect ground
        public HookMechanism hookMech;      //we need to check in which mode hooking is - for grabbing stuff
        public TouchInputDetection tDetection;
        public SpriteRenderer moveCheck;    //motion check indicator - red (moving); green(notMoving)

        //--------Private Variables--------------
        private float[] playerMoveLimit;    //player move limits; max min

        private bool grab;                  //hook mode - hooking

        private float mobileMoveAmount;
        private float mobileMoveVelocity;   //x speed of the mobile move, kept between frames

        private bool initialized;
        private Vector2 lastPos = Vector2.zero;
        private Vector2 pos;
        private float diff;
        private AudioSource source;
        private Transform myTR;

        public enum Controls {Keyboard, Mobile }
        // Use this for initialization
        void Start()
        {
            Initialize();
        }

        void Initialize()
        {
            myTR = transform;

            playerMoveLimit = new float[2];
            playerMoveLimit[0] = -7f;       //left
            playerMoveLimit[1] = 7f;        //right

            source = GetComponent<AudioSource>();
            // The moving sound loops, and it is only started when not already playing, so it does
            // not restart every frame.
            source.loop = true;

            if (horizon == null || hookMech == null || tDetection == null)
            {
                Debug.LogWarning("'Horizon.cs' or 'HookMechanism.cs' or 'TouchInputDetection.cs' is not assigned in 'PlayerController' component");
                // Returning here leaves initialized false, so Update does nothing for this
                // component.
                return;
            }
            Debug.Log("Player received control");
            initialized = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (initialized)
            {
                PlayerMovement();
                CheckGround();
                isPlayerMoving = PlayerMotionCheck(moveCheck);
                HookPostionCheck();     //"HookPostionCheck" information helpful in playing the swing sound = "Motion Sound + Grunt Sound + Swing Sound"
                PlayMovingSound();
            }
        }

        void PlayMovingSound()
        {
            if (isPlayerMoving)
            {
                if (!source.isPlaying)
                {
                    source.Play();
                }
            }
            else
            {
                source.Stop();
            }
        }

        bool PlayerMotionCheck(SpriteRenderer indicator)
        {
            bool moveCheckResult = false;
            pos = transform.position;
            if (diff > 0)
            {
                indicator.color = Color.red;    //RED INDIACTOR => "Player Moving"
                moveCheckResult = true;
            }
            else
            {
                indicator.color = Color.green;
                moveCheckResult = false;
            }
            // diff is computed after the check above, so the indicator and isPlayerMoving reflect
            // the previous frame's movement. Rounding to 2 digits treats moves under 0.005 units
            // as standing still.
            diff = (float)System.Math.Round(Vector2.Distance(lastPos, pos), 2); //NOTE: Compare is with 2 DIGITS
            lastPos = pos;

            return moveCheckResult;
        }

        void PlayerMovement()
        {
            float move = Input.GetAxis("Horizontal");
            bool mouseDown = Input.GetMouseButtonDown(0);

            grab = hookMech.grab; //assigned here to get information from hook component

            // While the hook is grabbing, the player neither moves nor snaps to the ground.
            if (!grab) //when hook is not in grab mode, allow movement
            {
                switch (controls)
                {
                    case Controls.Keyboard:
                        {
                            myTR.Translate(new Vector2(move * Time.deltaTime * moveSpeed, 0));

                            //------GROUND CONTACT---------
                            float velY = 0.0F;
                            float targetHeight = CheckGround() + heightBias;                                       //gives: vector:2f   1)ray from player along (0,-1)
                            float newHeight = Mathf.SmoothDamp(myTR.position.y, targetHeight, ref velY, interpTime);    //returns: float _value   -- returns newHeight or player height 
                            Vector2 newPosition = new Vector2(myTR.position.x, newHeight);                               //setting it to player; so always tries to stay close to ground

                            //force it to go inside left limit
                            if (newPosition.x <= GameData.playerMoveLimits[0])
                            {
                                newPosition.x = GameData.playerMoveLimits[0];
                            }

                            //force it to go inside right limit
                            if (newPosition.x >= GameData.playerMoveLimits[1])
                            {
                                newPosition.x = GameData.playerMoveLimits[1];
                            }

                            myTR.position = newPosition;
                        }
                        break;

                    case Controls.Mobile:
                        {
                            // The mobile target x changes only on a tap that lands outside
                            // tDetection's area, and it stays put between taps.
                            if(mouseDown && !tDetection.inside)
                            {
                                mobileMoveAmount = tDetection.moveAmount;
                            }

                            //------GROUND CONTACT---------
                            float velY = 0.0F;
                            float targetHeight = CheckGround() + heightBias;                                       //gives: vector:2f   1)ray from player along (0,-1)
                            float newHeight = Mathf.SmoothDamp(myTR.position.y, targetHeight, ref velY, interpTime);    //returns: float _value   -- returns newHeight or player height 
                            // The x smoothing keeps its own speed between frames, capped at 10.
                            float newPosX = Mathf.SmoothDamp(myTR.position.x, mobileMoveAmount, ref mobileMoveVelocity, mobileMoveSpeed, 10f, Time.deltaTime);
                            Vector2 newPosition = new Vector2(newPosX, newHeight);                               //setting it to player; so always tries to stay close to ground
                            

                            //force it to go inside left limit
                            if (newPosition.x <= GameData.playerMoveLimits[0])
                            {
                                newPosition.x = GameData.playerMoveLimits[0];
                            }

                            //force it to go inside right limit
                            if (newPosition.x >= GameData.playerMoveLimits[1])
                            {
                                newPosition.x = GameData.playerMoveLimits[1];
                            }

                            myTR.position = newPosition;
                        }
                        break;
                }
                
            }

        }

        public int HookPostionCheck()    //not used here; used in "Player.cs"
        {
            Vector3 hookPosNew = (hookMech.hook.transform.position - transform.position) * 4;
            Vector3 downVector = -Vector3.up * 4;

            // The sign of the cross product's z shows which side of straight down the hook lies
            // on, with negative meaning left. The ×4 scaling does not change the sign.
            if (Vector3.Cross(downVector, hookPosNew).z < 0)
                return -1;  //Left
            else
                return 1;   //Right
        }

        float CheckGround()
        {
            RaycastHit2D hitData;
            float rayLength = 2f;

            //Draw Ray
            Debug.DrawRay(myTR.position, -Vector2.up * (rayLength / 3), Color.green);

            //Construct Ray
            hitData = Physics2D.Raycast(myTR.position, -Vector2.up, rayLength, 1 << 9);

            if (hitData.collider != null)
            {
                Transform t = hitData.transform;
                // This returns the y of the hit object's transform, not the hit point, so the
                // ground's pivot sets the height.
                return t.position.y;
            }
            else
            {
                // With no ground below, the player's own y is returned.
                return myTR.position.y;
            }
        }
    }
}
