using UnityEngine;

/// <summary>
/// コメント用のコンポーネント
/// </summary>
public class _Comment : MonoBehaviour
{
    /// <summary>
    /// A note shown only in the inspector; the component does nothing at runtime.
    /// </summary>
    public string comment_0 = "Please Input a comment.";
}
