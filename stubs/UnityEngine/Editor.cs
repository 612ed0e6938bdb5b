// Stand-in for the Unity editor namespace (UnityEditor): the editor can't be had here; only the namespace that code outside #if UNITY_EDITOR imports.
namespace UnityEditor
{
    // The scripts import the namespace but call nothing in it outside editor-only blocks.
    internal static class EditorStandIn { }
}
