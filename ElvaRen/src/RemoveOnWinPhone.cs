/*
 * Destroys its own GameObject during Awake when running on the Windows Phone 8 player.
 */
using UnityEngine;

public class RemoveOnWinPhone : MonoBehaviour {

    void Awake()
    {
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            Destroy(gameObject);
        }
    }
}
