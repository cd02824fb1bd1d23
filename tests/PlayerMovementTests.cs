/*
 * Checks PlayerController after the Game scene's countdown: axis and tap movement, the move
 * limits, staying put while the hook is out, the hook's side and the moving indicator. Input goes
 * in through EngineHost before frames run, and positions are read from the player transform.
 */
using Assets.Code.Components;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerMovementTests
    {
        static PlayerController PlayAfterCountdown()
        {
            World.Load("Game");
            EngineHost.Frames(8, 1f);
            return World.Find<PlayerController>("Player");
        }

        [Fact]
        public void KeyboardMovesFollowTheHorizontalAxisAndStopAtEachLimit()
        {
            Transform player = PlayAfterCountdown().transform;

            EngineHost.SetAxis("Horizontal", 1f);
            EngineHost.Frames(30);
            // Thirty frames at full axis bring x to 1. Longer frames then carry it to the right
            // limit and no further, and reversing the axis reaches the left limit.
            Assert.Equal(1f, player.position.x, 2);

            EngineHost.Frames(20, 0.5f);
            Assert.Equal(GameData.playerMoveLimits[1], player.position.x);

            EngineHost.SetAxis("Horizontal", -1f);
            EngineHost.Frames(40, 0.5f);
            Assert.Equal(GameData.playerMoveLimits[0], player.position.x);
        }

        [Fact]
        public void PlayerStaysPutWhileTheHookIsOut()
        {
            PlayerController controller = PlayAfterCountdown();

            // The click fires the hook; while grab is true, axis input leaves x where it was.
            EngineHost.Click(640f, 200f);
            EngineHost.Frames(1);
            float x = controller.transform.position.x;
            EngineHost.SetAxis("Horizontal", 1f);
            EngineHost.Frames(30);

            Assert.True(controller.hookMech.grab);
            Assert.Equal(x, controller.transform.position.x);
        }

        [Fact]
        public void MobileMovesTowardATapOutsideTheFireAreaButNotInsideIt()
        {
            PlayerController controller = PlayAfterCountdown();
            controller.controls = PlayerController.Controls.Mobile;

            // In Mobile controls, a tap at (10, 200) neither fires the hook nor moves the player
            // more than half a unit. A tap at (1270, 600) carries the player to the right limit
            // within 360 frames.
            EngineHost.Click(10f, 200f);
            EngineHost.Frames(40, 0.25f);
            Assert.False(controller.hookMech.grab);
            Assert.InRange(controller.transform.position.x, -0.5f, 0.5f);

            EngineHost.Click(1270f, 600f);
            EngineHost.Frames(360);
            Assert.Equal(GameData.playerMoveLimits[1], controller.transform.position.x);
        }

        [Fact]
        public void HookSideIsRightOfThePlayerOrLeftOfIt()
        {
            PlayerController controller = PlayAfterCountdown();
            Transform hook = controller.hookMech.hook.transform;

            // HookPostionCheck returns 1 with the hook right of the player and -1 with it left.
            hook.position = controller.transform.position + new Vector3(1f, -1f, 0f);
            Assert.Equal(1, controller.HookPostionCheck());
            hook.position = controller.transform.position + new Vector3(-1f, -1f, 0f);
            Assert.Equal(-1, controller.HookPostionCheck());
        }

        [Fact]
        public void IndicatorIsRedAndSoundPlaysWhileMovingGreenAndSilentAtRest()
        {
            PlayerController controller = PlayAfterCountdown();
            SpriteRenderer indicator = controller.moveCheck;
            AudioSource sound = controller.GetComponent<AudioSource>();

            // At rest the indicator is green and the sound silent. Moving turns it red with sound,
            // and releasing the axis restores both within five frames.
            EngineHost.Frames(5);
            Assert.Equal(Color.green, indicator.color);
            Assert.False(sound.isPlaying);

            EngineHost.SetAxis("Horizontal", 1f);
            EngineHost.Frames(5);
            Assert.Equal(Color.red, indicator.color);
            Assert.True(sound.isPlaying);

            EngineHost.SetAxis("Horizontal", 0f);
            EngineHost.Frames(5);
            Assert.Equal(Color.green, indicator.color);
            Assert.False(sound.isPlaying);
        }
    }
}
