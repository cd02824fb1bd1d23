using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts each test from a fresh engine with Play's scenes and empty stored data.</summary>
    static class World
    {
        public static void Load(string scene)
        {
            EngineHost.Reset();
            Scenes.Register();
            EngineHost.LoadScene(scene);
        }

        public static T Find<T>(string name) where T : Component
        {
            return GameObject.Find(name).GetComponent<T>();
        }
    }
}
