/*
 * Scrolls a texture offset on this renderer's material. In continuous mode the offset is speed
 * times elapsed time; otherwise it moves in quarter steps at timed intervals. At start it disables
 * itself when the shared material already has a _Scroll property.
 */
using System;
using UnityEngine;

public class TextureOffsetController : MonoBehaviour
{
    private float lastHorizontalUpdateTime;
    private float lastVerticalUpdateTime;

#region Discrete scrolling attributes
    public float horizontalCounter;
    public float verticalCounter;
#endregion
    public string propertyName = "_MainTex";

    public float horizontalScrollSpeed = 0.5f;
    public float verticalScrollSpeed = 0.5f;

    public bool continous = true;

    private void Start()
    {
        if (this.renderer.sharedMaterial.HasProperty("_Scroll"))
        {
            this.enabled = false;
            Debug.LogError("You should remove " + this.GetType().ToString() + " from object " + 
			               this.gameObject.name + " and adjust material instead!", this.gameObject);
        }
        else
        {
            // Setting the last update time one interval back makes the first discrete step due as
            // soon as time moves on.
            this.lastHorizontalUpdateTime = Time.time - horizontalScrollSpeed;
            this.lastVerticalUpdateTime = Time.time - verticalScrollSpeed;
        }
    }
    private void Update()
    {
        // An empty name falls back to the main texture.
        if (this.propertyName.Equals(string.Empty))
        {
            this.propertyName = "_MainTex";
        }

        if (this.continous)
        {
            this.renderer.material.SetTextureOffset(this.propertyName, new Vector2(this.horizontalScrollSpeed * Time.time, this.verticalScrollSpeed * Time.time));
        }
        else
        {
            Vector2 newScroll = this.renderer.material.GetTextureOffset(this.propertyName);

            // In discrete mode the scroll speed is the number of seconds between steps. The
            // counter grows by 0.25 and wraps at 4, so a counter of 4.25 gives an offset of 0.25.
            if (Time.time > this.lastHorizontalUpdateTime + this.horizontalScrollSpeed)
            {
                newScroll.x = this.horizontalCounter % 4;
                this.lastHorizontalUpdateTime = Time.time;
                this.horizontalCounter += 0.25f;
            }

            if (Time.time > this.lastVerticalUpdateTime + this.verticalScrollSpeed)
            {
                newScroll.y = this.verticalCounter % 4;
                this.lastVerticalUpdateTime = Time.time;
                this.verticalCounter += 0.25f;
            }

            // An axis that is not due for a step keeps its current offset.
            this.renderer.material.SetTextureOffset(this.propertyName, newScroll);
        }
    }
}
