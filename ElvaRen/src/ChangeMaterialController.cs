using UnityEngine;

public class ChangeMaterialController : MonoBehaviour
{
    public float enabledGroup;
    public Material[] materials;
    public Renderer renderer;

    void LateUpdate()
    {
        for(int i=0; i<materials.Length; i++)
        {
            // The cast truncates toward zero, so 1.7 selects index 1; values at or past
            // materials.Length match nothing and leave the material unchanged.
            if(i == (int)this.enabledGroup)
            {
                renderer.material = materials[i];
            }
        }
    }
}
