using UnityEngine;

namespace Assets.Code.Components
{
    public class Orientor : MonoBehaviour
    {


        public Transform player;      //a point on player i.e. pivot
        public Transform orient;      //hook anchor point where the hook rotates
        public Transform follower;    //helper point or track || line with player on same Y-axis
        private Vector2 playerPos;      //player's transform position
        private Vector2 orientPos;
        private Vector2 followerPos;
        private Vector2 upPos;        //a point above 'oriengPos' - for visualisation only
        private Vector2 myZero;       //this is the center of grab swing
        [HideInInspector]
        public float angle;           //maintained within hookMechanism component
        private Color orange = new Color(1f, 0.35f, 0f, 1f);
        private Color purple = new Color(0.92f, 0.34f, 0.59f, 1f);

        // Use this for initialization
        void Start()
        {
            // The swing centre is fixed in world space at (0, 0.6) and does not follow any
            // transform.
            myZero = new Vector2(0, .6f);
            playerPos = player.position;
            orientPos = orient.position;
            followerPos = follower.position;
            // upPos is set once, 42 units above the orient point, and is used only for the debug
            // line.
            upPos = new Vector2(orientPos.x, orientPos.y + 42);
        }

        // Update is called once per frame
        void Update()
        {
            playerPos = player.position;
            orientPos = orient.position;
            // The follower shares the player's x and the orient point's y, so it forms the corner
            // of a right triangle with the player.
            followerPos = new Vector2(player.position.x, orient.position.y);
            follower.position = new Vector2(player.position.x, orient.position.y); //this follows player; when player moves follower+player on same  y-axis
            GetOrientationAngle();
            DrawLines();
        }

        //NOTE: You can apply this mechanism on any object other than HOOK here
        public float GetOrientationAngle()
        {

            // Vector2.Angle returns an unsigned angle from 0 to 180, so the side is restored below
            // from the player's x.
            angle = Vector2.Angle((orientPos - myZero), (followerPos - myZero));

            //When player is on Left(-ve) side of zero the angle is negative
            if (playerPos.x < 0)
            {
                angle = angle * -1;
            }
            else
            {
                angle = Mathf.Abs(angle);
            }
            return angle;
        }

        void DrawLines()
        {
            Debug.DrawLine(myZero, followerPos, orange);       //orange: zero to follower [TENTATIVE HOOK PATH]  
            Debug.DrawLine(orientPos, upPos, purple);          //purple: orientaion point and upper point
            Debug.DrawLine(playerPos, followerPos, Color.red);  //red: player to follower point [BASELINE]
            Debug.DrawLine(playerPos, new Vector2(playerPos.x, playerPos.y - 1), Color.grey);   //grey:player and a point below player - just for visualizing the right angle triangle
        }
    }
}
