// Stand-in for UnityEngine.SceneManagement: scene files are not written, so each scene is built by
// a builder the host registered under the scene's name. Loading unloads every object but those
// kept by DontDestroyOnLoad, at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string name, Action builder) { builders[name] = builder; }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
            Engine.pendingScene = name;
            return Engine.pendingOperation = new AsyncOperation();
        }
    }
}
