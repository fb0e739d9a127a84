/*
 * Stand-in for Unity's UI and scene manager, not Unity itself: the members that src/ calls. Each
 * change a player would see is written to the console.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value;

        public string text
        {
            get => value;
            set { if (this.value != value) Engine.Log($"{gameObject.name}: \"{value}\""); this.value = value; }
        }
    }

    public class Image : Behaviour
    {
        Sprite current;

        public Sprite sprite
        {
            get => current;
            set { if (current != value) Engine.Log($"{gameObject.name}: sprite {value?.name}"); current = value; }
        }
    }

    public class Button : Behaviour
    {
        bool unlocked = true;

        public bool interactable
        {
            get => unlocked;
            set { if (unlocked != value) Engine.Log($"{gameObject.name}: {(value ? "unlocked" : "locked")}"); unlocked = value; }
        }
    }

    public class Scrollbar : Behaviour
    {
        float current;

        public float value
        {
            get => current;
            set { if (current != value) Engine.Log($"{gameObject.name}: value {value:0.##}"); current = value; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Removes the scene's objects and builds the named scene again with the host's builder.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}
