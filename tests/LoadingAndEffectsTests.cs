/*
 * Checks the loading scenes and a few in-game effects. Each loading test opens its scene, runs
 * frames, and checks the progress shown before and after the next scene opens. The effect tests
 * drive an attractor, the camera shake and the help button directly and read the results.
 */
using System.Linq;
using Assets.Code.Components;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LoadingAndEffectsTests
    {
        [Fact]
        public void LoadingShowsTipsAndProgressAndOpensTheMapOnlyAfterItsWaitTime()
        {
            World.Load("Loading");
            Loading_L loading = Object.FindObjectOfType<Loading_L>();

            // After 150 frames the bar is full and loading is done, yet the scene stays until the
            // wait time has passed. Sixty frames later Map is open and the Loading_L object is
            // destroyed.
            EngineHost.Frames(150);

            Assert.Equal("Loading", Application.loadedLevelName);
            Assert.Contains(loading.LoadingText.text, loading.LevelLoadingText);
            Assert.Equal(1f, loading.LoadingSlider.value);
            Assert.True(loading.IsLoadingDone);

            EngineHost.Frames(60);

            Assert.Equal("Map", Application.loadedLevelName);
            Assert.False(loading);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void LoadingPastItsWaitTimeStaysUntilItsSceneHasLoaded()
        {
            World.Load("Loading");
            Loading_L loading = Object.FindObjectOfType<Loading_L>();
            // With a wait time of 0.01, loading is still not done after two frames, and Map opens
            // only once it is.
            loading.WaitTime = 0.01f;

            EngineHost.Frames(2);
            Assert.True(loading);
            Assert.False(loading.IsLoadingDone);

            EngineHost.Frames(5);
            Assert.Equal("Map", Application.loadedLevelName);
            Assert.False(loading);
        }

        [Fact]
        public void LoadingScreenFillsItsBarWithThePercentThenOpensTheGame()
        {
            World.Load("LoadingScreen");
            LoadingScreen screen = Object.FindObjectOfType<LoadingScreen>();

            // StartLoadingScreen is sent by message with the scene name. After 30 frames the bar
            // and percent are shown and about half filled, while LoadingScreen is still the loaded
            // scene.
            GameObject.Find("LoadingScreen").SendMessage("StartLoadingScreen", "Game");
            EngineHost.Frames(30);

            Assert.True(screen.texBar.gameObject.activeSelf && screen.texPercent.gameObject.activeSelf);
            Assert.InRange(screen.texBar.fillAmount, 0.4f, 0.6f);
            // The label shows the fill as a whole percent; a fill of 0.5 reads 50 %.
            Assert.Equal((int)(screen.texBar.fillAmount * 100) + " %", screen.texPercent.text);
            Assert.Equal("LoadingScreen", Application.loadedLevelName);

            EngineHost.Frames(40);

            Assert.Equal("Game", Application.loadedLevelName);
        }

        [Fact]
        public void LoadingComponentLoadsItsLevelByIndex()
        {
            World.Load("LoadingComponent");
            LoadingComponent component = Object.FindObjectOfType<LoadingComponent>();

            EngineHost.Frames(3);
            Assert.InRange(EngineHost.DrawnTexture.width, 30f, 90f);
            Assert.NotNull(component.tex);

            EngineHost.Frames(7);

            Assert.Equal("Game", Application.loadedLevelName);
            Assert.Empty(EngineHost.Errors);
        }

        [Fact]
        public void AttractorDrawsItsLineOnlyToACollectibleWhileAttractIsSet()
        {
            World.Load("Game");
            PlayerPrefs.SetInt("current_level", 2);
            EngineHost.Frames(1);
            Attractor attractor = Object.FindObjectsOfType<HookMechanism>().Single().hooks[1].GetComponent<Attractor>();
            attractor.gameObject.SetActive(true);
            LineRenderer line = attractor.GetComponent<LineRenderer>();
            Transform item = attractor.target;

            EngineHost.Frames(1);

            Assert.Equal(attractor.transform.position, line.GetPosition(0));
            Assert.Equal(item.position, line.GetPosition(1));
            Assert.Equal(0.2f, line.startWidth);
            Assert.True(line.material.GetTextureOffset("_MainTex").x > 0f);

            // With attract off, or with the target tagged Explosive, the line's end no longer
            // follows the target.
            attractor.attract = false;
            item.position = new Vector3(5f, 5f, 0f);
            EngineHost.Frames(1);
            Assert.NotEqual(item.position, line.GetPosition(1));

            attractor.attract = true;
            item.gameObject.tag = "Explosive";
            EngineHost.Frames(1);
            Assert.NotEqual(item.position, line.GetPosition(1));
        }

        [Fact]
        public void CameraShakeHalvesTheGapToItsMinimumSizeOnlyWhileShaking()
        {
            World.Load("Game");
            CameraShake shake = World.Find<CameraShake>("Camera");

            shake.CameraShakeFx();
            Assert.Equal(5f, shake.uiCam.orthographicSize);

            shake.EnableShake();
            shake.CameraShakeFx();
            // Each call halves the gap to a minimum of 0.95: 0.95 + (5 − 0.95) / 2 = 2.975. After
            // 31 halvings the gap is below 0.0001. Before EnableShake the size stays 5.
            Assert.Equal(2.975f, shake.uiCam.orthographicSize, 4);

            for (int i = 0; i < 30; i++)
            {
                shake.CameraShakeFx();
            }
            Assert.Equal(0.95f, shake.uiCam.orthographicSize, 4);
        }

        [Fact]
        public void HelpButtonStartsItsTweenAndStopsItAtNormalScale()
        {
            World.Load("Game");
            HelpButtonAttract help = World.Find<HelpButtonAttract>("HelpButton");
            help.scalingTween.enabled = false;

            help.Enable();
            Assert.True(help.scalingTween.enabled);

            // Scale is moved off 1 first, so the test shows Disable restoring it.
            help.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
            help.Disable();
            Assert.False(help.scalingTween.enabled);
            Assert.Equal(Vector3.one, help.transform.localScale);
        }
    }
}
