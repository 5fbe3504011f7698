using UnityEngine;

/// <summary>
/// Camara of skybox (outside space), IT is a child of spaceship and must have same position of 
/// another Camara (Main Camara), but same rotation of Main Camara and move a little when
/// main camara move, for that, must not be attached to it, normally Start() is executed in 
/// the first frame, not when instance is started.
/// </summary>
[ExecuteInEditMode]
public class SkyboxCam : MonoBehaviour
{
    public Transform startPosition;  // camera position Main Camara
    public float copyMovementFraction;       // when MainCam move 2, SkyboxCam move 2*copyMovementFraction
    private Vector3 lastMainCamPos;  // last position of main cam
    private bool lastPosSet = false; // first time you don't know the move

    //When app is turn on, start is recall

    void Start()
    {
        // With ExecuteInEditMode, this also snaps the camera in the editor.
        transform.position = startPosition.position;
        transform.rotation = startPosition.rotation;
    }

    //each frame, after main camara update position and rotation

    void LateUpdate()
    {
        // With no main camera nothing updates, and the next delta is measured from the last seen
        // position.
        if(Camera.main != null)
        {
            // Rotation is copied fully, while position follows only a fraction.
            transform.rotation = Camera.main.transform.rotation;

            // The first frame only records a position, since there is no earlier one to diff
            // against.
            if (lastPosSet)   //from second frame
            {
                Vector3 deltaPos = Camera.main.transform.position - lastMainCamPos;
                transform.position += deltaPos * copyMovementFraction;
            }
            lastMainCamPos = Camera.main.transform.position;
            lastPosSet = true;
        }
    }
}
