using System;
using RenreNex.PCL.Models.Incoming;

namespace RenreNex.PCL.Managers
{
    /// <summary>
    /// The on-screen popup that shows one slideup and reports what happens to it.
    /// </summary>
    public interface ISlideupPopup
    {
        event EventHandler BeforeOpened;
        event EventHandler AfterClosed;
        event EventHandler OnClicked;
        event EventHandler OnDismissed;

        Slideup Slideup { get; }

        void Open(bool animate);

        void Close(bool animate);

        /// <summary>Puts the popup back where its state says it is, e.g. after a page change.</summary>
        void Redraw();
    }
}
