// Stand-in for the Unity engine (not the engine): the UI, scene, 2D light and text-field types that
// the game's scripts use, holding plain values.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Additive }

    // Loads and unloads happen at the end of the frame (see Host).
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex, false);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Host.LoadScene(sceneBuildIndex, mode == LoadSceneMode.Additive);
        public static void UnloadSceneAsync(int sceneBuildIndex) => Host.UnloadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity;
    }
}

namespace TMPro
{
    // The text field calls Validate for each typed character; the validator edits the text itself.
    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}
