// Stand-in for the Unity engine's UI text: it holds the string and draws nothing.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
