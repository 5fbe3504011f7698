using UnityEngine;

/// <summary>
/// screen tools like screen position conversions
/// </summary>
public static class ScreenTools
{
    // used when dpi is not retrieved by Unity
    public static float DefaultDPI = 96.0f;

    // override dpi to debug
    public static float OverrideDPI = 0.0f;
    // current screen size expressed in inches
    public static Vector2 ScreenSizeInches
    {
        get
        {
            // Evaluated on each call, so it follows resolution and DPI changes.
            return ScreenPixelsToInches(new Vector2(Screen.width, Screen.height));
        }
    }

    /// <summary>
    /// DPI value reported or estimated
    /// </summary>
    public static float DPI
    {
        get
        {
            // Any non-zero override wins, even a negative one.
            if (OverrideDPI != 0)
            {
                return OverrideDPI;
            }
            // Unity reports 0 when it can't determine the DPI, so fall back to DefaultDPI.
            if (Screen.dpi < 1)
            {
                return DefaultDPI;
            }
            else
            {
                return Screen.dpi;
            }
        }
    }
    
    /// <summary>
    /// converts viewport coordinates {0 to 1, 0 to 1}  to screen pixels
    /// </summary>
    /// <param name="viewportPosition"></param>
    /// <returns></returns>
    public static Vector2 ViewportToScreenPosition(Vector2 viewportPosition)
    {
        // On 1920x1080, (0.5, 0.25) becomes (960, 270).
        return new Vector2(viewportPosition.x * Screen.width, viewportPosition.y * Screen.height);
    }

    /// <summary>
    /// converts screen pixel position to viewport coordinates {0 to 1, 0 to 1}
    /// </summary>
    /// <param name="screenPosition"></param>
    /// <returns></returns>
    public static Vector2 ScreenToViewportPosition(Vector2 screenPosition)
    {
        // Inverse of ViewportToScreenPosition: on 1920x1080, (960, 270) becomes (0.5, 0.25).
        return new Vector2(screenPosition.x / Screen.width, screenPosition.y / Screen.height);
    }

    /// <summary>
    /// converts pixel positions to GUI pixel values. The origin for GUI pixel values upper left, for ScreenPixels lower left
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    public static Vector2 ScreenToGUI(Vector2 screenPos)
    {
        // Only y is flipped: on a 1080-high screen, y 0 becomes 1080.
        return new Vector2(screenPos.x, Screen.height - screenPos.y);
    }

    /// <summary>
    /// transforms screen pixel positions to inches
    /// http://en.wikipedia.org/wiki/Dots_per_inch
    /// </summary>
    /// <param name="screenPosPixels"></param>
    /// <returns></returns>
    public static Vector2 ScreenPixelsToInches(Vector2 screenPosPixels)
    {
        // At 96 DPI, 1920 pixels become 20 inches.
        return screenPosPixels / DPI;
    }
    
    public static float ScreenPixelsToInches(float screenDistPixels)
    {
        return screenDistPixels / DPI;
    }

    /// <summary>
    /// transforms screen inches to pixels positions. It can be used to tween in screen space 
    /// while maintaining inch space measurements
    /// http://en.wikipedia.org/wiki/Dots_per_inch
    /// </summary>
    /// <param name="screenPosInches"></param>
    /// <returns></returns>
    public static Vector2 ScreenInchesToPixels(Vector2 screenPosInches)
    {
        // At 96 DPI, 0.5 inch becomes 48 pixels.
        return screenPosInches * DPI;
    }
    
    public static float ScreenInchesToPixels(float screenDistInches)
    {
        return screenDistInches * DPI;
    }


}
