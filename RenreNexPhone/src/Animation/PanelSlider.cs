using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Animator for content popup.
    /// We need separate animator object instead of directly attaching it to popup to be able to cancel animation
    /// </summary>
    public class PanelSlider
    {
        /// <summary>
        /// Each slide, in or out, runs for this many milliseconds.
        /// </summary>
        private static readonly int PopupAnimationDuration = 400;
        private static readonly IEasingFunction PopupAnimationEasing = new SineEase();

        private readonly Popup _popup;

        private readonly Storyboard _storyBoard;

        public enum PanelMode
        {
            Default,
            Minimized,
        }

        public PanelSlider(Popup popup)
        {
            _popup = popup;
            _storyBoard = new Storyboard();
            this._storyBoard.Completed += this.OnAnimationCompleted;
        }

        public event EventHandler Hidden;

        public event EventHandler Shown;

        /// <summary>
        /// Play appearance animation on popup
        /// </summary>
        public void RepositionForBar(PanelMode mode)
        {
            var popupChild = (_popup.Child as FrameworkElement);

            // Set correct from offset
            Timeline timeline = null;
            // Stays at the frame height if the mode matches no case, and the timeline then stays
            // null.
            var popupOffset = PhoneShell.RootFrame.ActualHeight;
            switch (mode)
            {
                case PanelMode.Default:
                    // Slide popup from outside screen boundaries to top of the screen, below the system tray if shown
                    popupOffset = SystemTray.IsVisible ? 32d : 0d;
                    timeline = CreateAnimationTimeAndSetTargetProperty(-popupChild.ActualHeight, popupOffset, PopupAnimationDuration);
                    break;
                case PanelMode.Minimized:
                    // Slide popup from outside screen boundaries to bottom of the screen, above the application bar if shown
                    if (PhoneShell.ApplicationBar != null && PhoneShell.ApplicationBar.IsVisible)
                    {
                        // The bar takes less room when minimized, so its height depends on the
                        // current bar mode.
                        var barHeight = PhoneShell.ApplicationBar.Mode == ApplicationBarMode.Minimized
                            ? PhoneShell.ApplicationBar.MiniSize
                            : PhoneShell.ApplicationBar.DefaultSize;
                        // Offset puts the panel's bottom edge on the bar's top edge; with a frame
                        // of 800, a bar of 72 and a panel of 100 it is 628.
                        popupOffset = PhoneShell.RootFrame.ActualHeight - barHeight - popupChild.ActualHeight;
                    }
                    else
                    {
                        popupOffset = PhoneShell.RootFrame.ActualHeight - popupChild.ActualHeight;
                    }
                    // Starts at the frame height, which is just below the visible area.
                    timeline = CreateAnimationTimeAndSetTargetProperty(PhoneShell.RootFrame.ActualHeight, popupOffset, PopupAnimationDuration);
                    break;
                default:
                    break;
            }
            
            // The storyboard is filled before it begins, since PerformStartingAnimationAction
            // calls Begin on the current children.
            PlayAnimationWithTimeline(timeline);
            PerformStartingAnimationAction();
            // The final offset is also set directly, so the popup stays there once the storyboard
            // is stopped on completion.
            this._popup.VerticalOffset = popupOffset;
        }

        /// <summary>
        /// Play disappearance animation
        /// </summary>
        public void SlideOut(PanelMode mode)
        {
            var popupChild = (_popup.Child as FrameworkElement);
            Timeline timeline = null;
            // Set correct from offset
            var popupOffset = PhoneShell.RootFrame.ActualHeight;
            switch (mode)
            {
                case PanelMode.Default:
                    // Slide popup from inside top of the screen to outside screen boundaries
                    popupOffset = -popupChild.ActualHeight;
                    // Starts from the current offset, so a panel that is already sliding leaves
                    // from where it stands.
                    timeline = CreateAnimationTimeAndSetTargetProperty(this._popup.VerticalOffset, popupOffset, PopupAnimationDuration);
                    break;
                case PanelMode.Minimized:
                    // Slide popup from inside bottom of the screen to outside screen boundaries
                    popupOffset = PhoneShell.RootFrame.ActualHeight;
                    timeline = CreateAnimationTimeAndSetTargetProperty(this._popup.VerticalOffset, popupOffset, PopupAnimationDuration);
                    break;
                default:
                    break;
            }
            
            PlayAnimationWithTimeline(timeline);
            PerformStartingAnimationAction();

            // Set directly for the same reason as on the way in.
            this._popup.VerticalOffset = popupOffset;
        }

        /// <summary>
        /// Also runs on every storyboard completion, so the child is re-enabled whether the slide
        /// went in or out.
        /// </summary>
        public void CompleteShow()
        {
            // Stop animation
            this._storyBoard.Stop();

            this.ReenableChildUI();
        }

        /// <summary>
        /// A Timeline holds no target of its own; PlayAnimationWithTimeline sets the popup as its
        /// target.
        /// </summary>
        private static Timeline CreateAnimationTimeAndSetTargetProperty(double from, double to, int durationMilliseconds) {
            var result = new DoubleAnimation {
                From = @from,
                To = to,
                Duration = new Duration(TimeSpan.FromMilliseconds(durationMilliseconds)),
                EasingFunction = PanelSlider.PopupAnimationEasing
            };
            // Set the target properties
            result.SetValue(Storyboard.TargetPropertyProperty, new PropertyPath("(VerticalOffset)"));
            return result;
        }
        

        /// <summary>
        /// Set up animation for the popup
        /// </summary>
        private void PlayAnimationWithTimeline(Timeline timeline)
        {
            // Prepare storyboard animation
            Storyboard.SetTarget(timeline, this._popup);
            // Only one timeline runs at a time; it replaces the one from the last slide.
            this._storyBoard.Stop();
            this._storyBoard.Children.Clear();
            this._storyBoard.Children.Add(timeline);
            // Holds the end value until Stop is called in CompleteShow.
            this._storyBoard.FillBehavior = FillBehavior.HoldEnd;
        }

        /// <summary>
        /// We have to re-enable child view every time animation has finished.
        /// We also need to fire the animation end event
        /// </summary>
        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            this.CompleteShow();
            this.NotifyAnimationEnded();
        }

        /// <summary>
        /// When popup animation is starting, we need to notify that popup's child user interface must no longer be used during
        /// animation (because it would cause app to re-layout). After animation is complete, user interface must be re-enabled
        /// </summary>
        private void PerformStartingAnimationAction()
        {
            // Only a Control has IsEnabled, so any other child is left as it is.
            var popupChild = (_popup.Child as Control);
            if (popupChild != null)
            {
                // Disable interaction and poke animation notify
                popupChild.IsEnabled = false;
            }
            _storyBoard.Begin();
            this.NotifyAnimationStarted();
        }

        private void ReenableChildUI()
        {
            var popupChild = (this._popup.Child as Control);
            if (popupChild != null)
            {
                // Re-enable interaction
                popupChild.IsEnabled = true;
            }
        }

        private void NotifyAnimationStarted()
        {
            // Hidden is raised when any slide starts, in or out.
            var handler = this.Hidden;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void NotifyAnimationEnded()
        {
            // Shown is raised when any slide ends, in or out.
            var handler = this.Shown;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
