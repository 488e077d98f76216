// Stand-in for the Unity engine's UI components and scene manager: state only, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Scenes are built in code by builders the host registers under their names.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        public static void Register(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every object that DontDestroyOnLoad did not keep, then builds the scene; a
        /// name with no builder gives an empty scene.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Engine.DestroyNow(go);
            active = new Scene { name = name };
            if (builders.TryGetValue(name, out var build))
                build();
        }
    }
}
