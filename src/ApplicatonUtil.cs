using UnityEngine;

public static class ApplicatonUtil
{
    public static void Quit()
    {
#if !UNITY_EDITOR
        Application.Quit();
#endif
    }
}
