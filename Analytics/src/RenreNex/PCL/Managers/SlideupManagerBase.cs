/*
 * Queues incoming slideups and lets only one at a time go on to display. AddSlideupInternal offers
 * each slideup to the SlideupReceived handler, and Enqueue pushes it onto a stack and calls
 * TryShowNext. TryShowNext takes a static busy flag, pops the newest slideup, applies the
 * BeforeSlideupDisplayed choice and then the subclass's CanDisplay. When CanDisplay succeeds, the
 * flag stays taken until the popup's AfterClosed event clears it. Subclasses must assign Popup and
 * call SubscribePopupEvents, so that impression, click, dismiss and close events come back here.
 */
using RenreNex.PCL.Models.Incoming;
using System;
using System.Collections.Generic;
using System.Threading;
using RenreNex.PCL.Utilities;

namespace RenreNex.PCL.Managers
{
    public abstract class SlideupManagerBase : ISlideupManagerPrivate
    {
        /// <summary>
        /// The result of BeforeSlideupDisplayed: DISPLAY_LATER puts the slideup back on top of the
        /// stack, and DISCARD drops it.
        /// </summary>
        public enum SlideupOperation
        {
            DISPLAY_NOW = 0,
            DISPLAY_LATER = 1,
            DISCARD = 2
        }

        /// <summary>
        /// A true return means the handler has taken the slideup, so it is never queued.
        /// </summary>
        public delegate bool SlideupReceivedDelegate(Slideup slideup);

        public delegate SlideupOperation BeforeSlideupDisplayedDelegate(Slideup slideup);

        public delegate void CloseSlideupDelegate(bool animate);

        /// <summary>
        /// A true return means the click was handled; false makes the manager call DisplaySlideup.
        /// The second argument is Popup.Close.
        /// </summary>
        public delegate bool SlideupClickedDelegate(Slideup slideup, CloseSlideupDelegate closeSlideup);

        public delegate void SlideupDismissedDelegate(Slideup slideup);

        public SlideupReceivedDelegate SlideupReceived
        {
            get { return _slideupReceivedHandler; }
            set { _slideupReceivedHandler = value; }
        }

        public BeforeSlideupDisplayedDelegate BeforeSlideupDisplayed
        {
            get { return _beforeSlideupDisplayedHandler; }
            set { _beforeSlideupDisplayedHandler = value; }
        }

        public SlideupClickedDelegate SlideupClicked
        {
            get { return _slideupClickedHandler; }
            set { _slideupClickedHandler = value; }
        }

        public SlideupDismissedDelegate SlideupDismissed
        {
            get { return _slideupDismissedHandler; }
            set { _slideupDismissedHandler = value; }
        }

        /// <summary>
        /// A stack, so the slideup added last is the first one offered for display.
        /// </summary>
        internal Stack<Slideup> PendingSlideups;
        protected ISlideupPopup Popup;
        /// <summary>
        /// Static, so every manager instance shares it: 0 means idle, and 1 means a slideup is
        /// being chosen or shown.
        /// </summary>
        protected static int ProcessingState;
        private SlideupReceivedDelegate _slideupReceivedHandler;
        private BeforeSlideupDisplayedDelegate _beforeSlideupDisplayedHandler;
        private SlideupClickedDelegate _slideupClickedHandler;
        private SlideupDismissedDelegate _slideupDismissedHandler;

        /// <summary>
        /// Returning true means display has begun; the busy flag then stays at 1 until the popup
        /// closes.
        /// </summary>
        protected abstract bool CanDisplay(Slideup slideup);
        protected abstract void DisplaySlideup(Slideup slideup);

        public SlideupManagerBase()
        {
            PendingSlideups = new Stack<Slideup>();
            // Each new instance resets the shared flag to 0, whatever state another instance left
            // it in.
            Interlocked.Exchange(ref ProcessingState, 0);
        }

        public void AddSlideupInternal(Slideup slideup)
        {
            if (SlideupReceived != null && SlideupReceived(slideup))
            {
                return;
            }
            Enqueue(slideup);
        }

        public void Enqueue(Slideup slideup)
        {
            // If the flag is taken, the slideup simply waits on the stack.
            PendingSlideups.Push(slideup);
            TryShowNext();
        }

        public bool TryShowNext()
        {
            Slideup slideup;

            // Only one thread allowed to poll for and display slideups at once
            if (Interlocked.CompareExchange(ref ProcessingState, 1, 0) == 1)
            {
                // CompareExchange returns the previous value; 1 means another call holds the flag,
                // so nothing is popped.
                return false;
            }

            if (PendingSlideups.Count == 0)
            {
                // The flag was just taken, so it must be released here, or later calls would all
                // return false.
                Interlocked.Exchange(ref ProcessingState, 0);

                return false;
            }

            slideup = PendingSlideups.Pop();

            // With no handler set, every popped slideup is displayed at once.
            SlideupOperation slideupOperation = SlideupOperation.DISPLAY_NOW;
            if (BeforeSlideupDisplayed != null)
            {
                slideupOperation = BeforeSlideupDisplayed(slideup);
            }

            switch (slideupOperation)
            {
                case SlideupOperation.DISPLAY_NOW:
                    break;
                case SlideupOperation.DISPLAY_LATER:
                    // Pushed back on top, so the next TryShowNext pops this same slideup first.
                    PendingSlideups.Push(slideup);
                    Interlocked.Exchange(ref ProcessingState, 0);

                    return false;
                case SlideupOperation.DISCARD:
                    Interlocked.Exchange(ref ProcessingState, 0);

                    return false;
                // An out-of-range value cast to the enum is handled like DISCARD.
                default:
                    Interlocked.Exchange(ref ProcessingState, 0);

                    return false;
            }

            if (CanDisplay(slideup))
            {
                // The flag is deliberately left at 1 and is cleared by SlideupOnAfterClosed.
                return true;
            }

            // The popped slideup is not pushed back, so it is dropped.
            Interlocked.Exchange(ref ProcessingState, 0);

            return false;
        }

        public void CloseSlideup(bool animate)
        {
            this.Popup.Close(animate);
        }

        /// <summary>
        /// Popup must be assigned before this call, since it dereferences it.
        /// </summary>
        protected void SubscribePopupEvents()
        {
            Popup.BeforeOpened += SlideupOnBeforeOpened;
            Popup.AfterClosed += SlideupOnAfterClosed;
            Popup.OnClicked += SlideupOnClicked;
            Popup.OnDismissed += SlideupOnDismissed;
        }

        private void SlideupOnBeforeOpened(object sender, EventArgs eventArgs)
        {
            // LogImpression records at most once per slideup, so reopening the popup adds no
            // further events.
            Popup.Slideup.LogImpression();
        }

        private void SlideupOnAfterClosed(object sender, EventArgs eventArgs)
        {
            // Releases the busy flag so that the next TryShowNext can pop another slideup.
            Interlocked.Exchange(ref ProcessingState, 0);
        }

        private void SlideupOnClicked(object sender, EventArgs eventArgs)
        {
            Popup.Slideup.LogClick();
            // Short-circuits: if no handler is set, DisplaySlideup runs without calling one.
            if (SlideupClicked == null || !SlideupClicked(Popup.Slideup, Popup.Close))
            {
                DisplaySlideup(Popup.Slideup);
            }
        }

        private void SlideupOnDismissed(object sender, EventArgs eventArgs)
        {
            if (SlideupDismissed != null)
            {
                SlideupDismissed(Popup.Slideup);
            }
        }
    }
}
