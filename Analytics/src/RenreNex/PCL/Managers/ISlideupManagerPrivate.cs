using RenreNex.PCL.Models.Incoming;

namespace RenreNex.PCL.Managers
{
    /// <summary>
    /// Takes the slideups that arrive in server replies.
    /// </summary>
    public interface ISlideupManagerPrivate
    {
        void AddSlideupInternal(Slideup slideup);
    }
}
