// The host's scene registry: every scene name the game loads, with the builder that makes its objects
// (a static class Player.Scenes.NAME with a Build method).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class SceneRegistry
    {
        public static readonly string[] Names = new[] { "Title", "Opening", "StageSelect", "Collection", "Ending01", "Ending02" }
            .Concat(Enumerable.Range(1, 25).Select(n => "Stage" + n.ToString("d2"))).ToArray();

        public static void Register()
        {
            foreach (string name in Names)
            {
                MethodInfo build = Type.GetType("Player.Scenes." + name)?.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
                if (build != null) Engine.Scenes[name] = () => build.Invoke(null, null);
            }
        }
    }
}
