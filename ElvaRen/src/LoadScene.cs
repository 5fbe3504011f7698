/*
 * Leaves this screen by loading the build scene at index sceneId, from either a GUI button or
 * releasing the C key.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    public LoadScene()
    {
    }

    protected internal LoadScene(System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// 0 is the first scene in the build list.
    /// </summary>
    public int sceneId = 0;             // sceneId to load when this screen is bypassed

    void OnGUI()
    {
        if (GUILayout.Button("Continue to game"))
        {
            Application.LoadLevel(sceneId);
        }
    }

	void Update()
    {
        if (Input.GetKeyUp(KeyCode.C))
        {
            Application.LoadLevel(sceneId);
        }
    }
}
