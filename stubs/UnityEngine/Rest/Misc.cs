// Stand-in for the Unity 4 engine's smaller asset types the project's files use: TextAsset (a text file shipped with
// the game, read through Resources).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }
}
