/*
 * Lists how an item is dismissed: automatically or by a swipe.
 */
namespace RenreNex.PCL.Models.Incoming
{
    public enum DismissType
    {
        AUTO_DISMISS,
        SWIPE,
    }
}
