/*
 * Lifecycle states; Initial is zero, so it is the default value.
 */
namespace RenreNex.Phone.Animation
{
    public enum Stage
    {
        Initial = 0,
        Running = 1,
        Paused = 2,
        Stopped = 3
    }
}
