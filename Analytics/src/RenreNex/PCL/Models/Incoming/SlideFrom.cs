/*
 * Lists the side, top or bottom, that an item slides in from.
 */
namespace RenreNex.PCL.Models.Incoming
{
    public enum SlideFrom
    {
        TOP,
        BOTTOM,
    }
}
