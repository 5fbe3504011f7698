/*
 * Lists what a click does: open the news feed, follow a URI, or nothing.
 */
namespace RenreNex.PCL.Models.Incoming
{
    public enum ClickAction
    {
        NEWS_FEED,
        URI,
        NONE,
    }
}
