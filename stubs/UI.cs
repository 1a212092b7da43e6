// Stand-in for Unity's UI, EventSystems and SceneManagement and the Standard Assets' cross-platform input, not the real packages.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int buildIndex;
        /// <summary>
        /// Reports only the number last stored in buildIndex, 0 until set, and loads nothing; Unity
        /// returns the scene that is actually active.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { buildIndex = buildIndex };
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
