/*
 * Extends the shared slideup manager with a settable factory that builds the UserControl shown for
 * each slideup, plus a hook for page navigation events.
 */
using System.Windows.Controls;
using System.Windows.Navigation;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Models.Incoming;

namespace RenreNex.Phone.Managers
{
    public interface ISlideupControlFactory
    {
        UserControl GetSlideupControl(Slideup slideup);
    }

    public interface ISlideupManager : ISlideupManagerBase
    {
        ISlideupControlFactory SlideupControlFactory { get; set; }
        void NavigationEvent(object sender, NavigationEventArgs e);
    }
}
