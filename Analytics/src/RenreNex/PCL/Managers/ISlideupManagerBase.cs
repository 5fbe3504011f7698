using RenreNex.PCL.Models.Incoming;

namespace RenreNex.PCL.Managers
{
    /// <summary>
    /// The app's handle on the slideup queue: add a slideup, ask for the next one to be shown,
    /// hide the one shown, and the hooks called as slideups arrive, show, are clicked or
    /// dismissed.
    /// </summary>
    public interface ISlideupManagerBase
    {
        void AddSlideup(Slideup slideup);
        bool RequestDisplaySlideup();
        void HideCurrentSlideup(bool animate);
        SlideupManagerBase.SlideupReceivedDelegate SlideupReceived { get; set; }
        SlideupManagerBase.BeforeSlideupDisplayedDelegate BeforeSlideupDisplayed { get; set; }
        SlideupManagerBase.SlideupClickedDelegate SlideupClicked { get; set; }
        SlideupManagerBase.SlideupDismissedDelegate SlideupDismissed { get; set; }
    }
}
