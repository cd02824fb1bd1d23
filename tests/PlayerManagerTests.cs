/*
 * Checks that PlayerManager keeps one instance across scene loads and sets defaults only for a new
 * player.
 */
using Assets.Code.Core;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerManagerTests
    {
        [Fact]
        public void OneManagerSurvivesSceneLoadsAndTheNextDestroysItself()
        {
            World.Load("Map");
            PlayerManager first = PlayerManager.playerManager;

            Application.LoadLevel("Store");
            EngineHost.Frames(2);

            Assert.Equal("Store", Application.loadedLevelName);
            Assert.True(first);
            // After Store loads, the first manager survives and is the only one, so the Store's
            // copy removed itself.
            Assert.Single(Object.FindObjectsOfType<PlayerManager>());
            Assert.Same(first, PlayerManager.playerManager);
        }

        [Fact]
        public void NewPlayerGetsAreaOneAndLevelOneButAStoredRecordIsKept()
        {
            World.Load("Map");
            Assert.Equal(1, PlayerPrefs.GetInt("area1_unlocked"));
            Assert.Equal(1, PlayerPrefs.GetInt("current_level"));

            EngineHost.Reset();
            Play.Scenes.Register();
            // A stored current_level of 7 marks an existing player: it is kept and area1_unlocked
            // is not written.
            PlayerPrefs.SetInt("current_level", 7);
            EngineHost.LoadScene("Map");

            Assert.Equal(7, PlayerPrefs.GetInt("current_level"));
            Assert.False(PlayerPrefs.HasKey("area1_unlocked"));
        }
    }
}
