using UnityEngine;

/// <summary>
/// alters the renderers on the array of renderers so that only one of them is enables at a time
/// </summary>
public class RandomizeEnabledRenderer : EditorBehaviour
{
    public Renderer[] renderers = null;

    /// <summary>
    /// let the party begin
    /// </summary>
    public void Randomize()
    {
        // The int max is exclusive, so every index can be picked; an empty array gives 0 and the
        // loop enables nothing.
        int randomRenderer = Random.Range(0, renderers.Length);

        for (int i = 0; i < renderers.Length; i++)
        {
            if (i == randomRenderer)
            {
                renderers[i].enabled = true;
            }
            else
            {
                renderers[i].enabled = false;
            }
        }
    }
}
