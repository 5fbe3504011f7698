/*
 * Shows a control as a banner that slides in from the top or bottom of the phone frame and goes
 * away on a timer, on a call to Close, or when the user swipes it sideways. SetContent must run
 * before Open or Close, because both read CurrentSlide and the popup's child. The popup stays open
 * the whole time and is shown or hidden only by moving its VerticalOffset. The phase field makes
 * opening and closing one-way: animated moves by PanelSlider finish in OnPanelShown, and swipes
 * finish in OnSlideCompleted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Shell;
using RenreNex.PCL.Managers;
using RenreNex.PCL.Models.Incoming;

namespace RenreNex.Phone.Animation
{
	public class SlideupPopup : ISlideupPopup
	{

		public event EventHandler Opening;
		public event EventHandler Opened;
		public event EventHandler Closing;
		public event EventHandler Closed;
		public event EventHandler Tapped;
		public event EventHandler Dismissed;
		/// <summary>
		/// Swipe speed compared with the horizontal LinearVelocity; a faster flick dismisses the
		/// banner even when it has moved less than half its width.
		/// </summary>
		private const int SwipeVelocityThreshold = 900;
		/// <summary>
		/// Length of the swipe snap-back or slide-off storyboard. The PanelSlider open and close
		/// moves don't use it.
		/// </summary>
		private const int SlideDurationMilliseconds = 600;
		private readonly Popup popup;
		private SlidePhase phase;
		private readonly PanelSlider panelSlider;
		/// <summary>
		/// One-shot auto-dismiss timer; each tick stops it before closing.
		/// </summary>
		private readonly global::System.Windows.Threading.DispatcherTimer dismissTimer;
		private Slideup currentSlide;

		public Slideup CurrentSlide { get { return currentSlide; } set { currentSlide = value; } }

		// ISlideupPopup names for the same events and slideup.
		event EventHandler ISlideupPopup.BeforeOpened { add { Opening += value; } remove { Opening -= value; } }
		event EventHandler ISlideupPopup.AfterClosed { add { Closed += value; } remove { Closed -= value; } }
		event EventHandler ISlideupPopup.OnClicked { add { Tapped += value; } remove { Tapped -= value; } }
		event EventHandler ISlideupPopup.OnDismissed { add { Dismissed += value; } remove { Dismissed -= value; } }
		Slideup ISlideupPopup.Slideup { get { return CurrentSlide; } }

		public SlideupPopup()
		{
			// The popup is opened at once and never closed here; hiding works by placing it
			// off-screen.
			popup = new Popup();
			popup.IsOpen = true;
			this.panelSlider = new PanelSlider(popup);
			this.panelSlider.Shown += OnPanelShown;
			this.dismissTimer = new global::System.Windows.Threading.DispatcherTimer();
			this.dismissTimer.Tick += OnDismissTimerTick;
			phase = SlidePhase.Closed;
		}
		/// <summary>
		/// Stores the slide settings, sets up the control's size, gestures and transform, then
		/// parks the popup at the frame's height, below the visible area.
		/// </summary>
		public void SetContent(global::System.Windows.Controls.Control content, Slideup slide)
		{
			CurrentSlide = slide;
			PrepareContent(content);
			popup.Child = content;
			popup.VerticalOffset = PhoneShell.RootFrame.RenderSize.Height;
			popup.Width = PhoneShell.RootFrame.RenderSize.Width;
			popup.UpdateLayout();
		}
		/// <summary>
		/// Works only from Closed, so repeated calls are ignored. An animated open hands the work
		/// to PanelSlider and leaves the phase at Opening until OnPanelShown finishes it.
		/// </summary>
		public void Open(bool animated)
		{
			global::System.Windows.Controls.Control content;
			SlideFrom slideFrom;
			if (phase == SlidePhase.Closed)
			{
				phase = SlidePhase.Opening;
				if (this.Opening != null)
				{
					this.Opening(this, new global::System.EventArgs());
				}
				content = popup.Child as global::System.Windows.Controls.Control;
				slideFrom = CurrentSlide.SlideFrom;
				switch (slideFrom)
				{
					case SlideFrom.TOP:
						if (animated)
						{
							this.panelSlider.RepositionForBar(PanelSlider.PanelMode.Default);
							return;
						}
						// A top banner sits 32 pixels down while the system tray is visible, so
						// the tray doesn't cover it.
						popup.VerticalOffset = Microsoft.Phone.Shell.SystemTray.IsVisible ? 32d : 0d;
						phase = SlidePhase.Opened;
						StartDismissTimer();
						if (this.Opened != null)
						{
							this.Opened(this, new global::System.EventArgs());
						}
						return;
					case SlideFrom.BOTTOM:
						if (animated)
						{
							this.panelSlider.RepositionForBar(PanelSlider.PanelMode.Minimized);
							return;
						}
						// The bottom banner sits on top of the application bar. For example, with
						// a frame 800 high, a minimized bar with MiniSize 30 and content 100 high,
						// the offset is 800 - 30 - 100 = 670.
						if (PhoneShell.ApplicationBar != null && PhoneShell.ApplicationBar.IsVisible)
						{
							if (PhoneShell.ApplicationBar.Mode == ApplicationBarMode.Minimized)
							{
								popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - PhoneShell.ApplicationBar.MiniSize - content.ActualHeight;
							}
							else
							{
								popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - PhoneShell.ApplicationBar.DefaultSize - content.ActualHeight;
							}
						}
						else
						{
							popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - content.ActualHeight;
						}
						// Like the top path, this non-animated bottom path starts the dismiss
						// timer.
						phase = SlidePhase.Opened;
						StartDismissTimer();
						if (this.Opened != null)
						{
							this.Opened(this, new global::System.EventArgs());
						}
						return;
					default:
						return;
				}
			}
		}
		/// <summary>
		/// Acts only from Opened. The dismiss timer is stopped first so it can't fire a second
		/// close partway through.
		/// </summary>
		public void Close(bool animated)
		{
			global::System.Windows.Controls.Control content;
			SlideFrom slideFrom;
			if (phase == SlidePhase.Opened)
			{
				this.dismissTimer.Stop();
				phase = SlidePhase.Closing;
				if (this.Closing != null)
				{
					this.Closing(this, new global::System.EventArgs());
				}
				content = popup.Child as global::System.Windows.Controls.Control;
				slideFrom = CurrentSlide.SlideFrom;
				switch (slideFrom)
				{
					case SlideFrom.TOP:
						if (animated)
						{
							this.panelSlider.SlideOut(PanelSlider.PanelMode.Default);
							return;
						}
						// Moves the banner up by its own height, just above the top edge.
						popup.VerticalOffset = -content.ActualHeight;
						phase = SlidePhase.Closed;
						if (this.Closed != null)
						{
							this.Closed(this, new global::System.EventArgs());
						}
						return;
					case SlideFrom.BOTTOM:
						if (animated)
						{
							this.panelSlider.SlideOut(PanelSlider.PanelMode.Minimized);
							return;
						}
						popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight;
						phase = SlidePhase.Closed;
						if (this.Closed != null)
						{
							this.Closed(this, new global::System.EventArgs());
						}
						return;
					default:
						return;
				}
			}
		}
		/// <summary>
		/// Puts the popup back in place for the current phase, for use after the frame, tray or
		/// application bar changes. It raises no events and doesn't change the phase.
		/// </summary>
		public void Redraw()
		{
			global::System.Windows.Controls.Control content;
			if (CurrentSlide != null)
			{
				// Opening counts as shown, so a layout change during an animated open jumps the
				// banner to its final open spot.
				if (phase == SlidePhase.Opening || phase == SlidePhase.Opened)
				{
					if (CurrentSlide.SlideFrom == SlideFrom.TOP)
					{
						popup.VerticalOffset = Microsoft.Phone.Shell.SystemTray.IsVisible ? 32d : 0d;
					}
					else
					{
						if (CurrentSlide.SlideFrom == SlideFrom.BOTTOM)
						{
							content = popup.Child as global::System.Windows.Controls.Control;
							if (PhoneShell.ApplicationBar != null && PhoneShell.ApplicationBar.IsVisible)
							{
								if (PhoneShell.ApplicationBar.Mode == ApplicationBarMode.Minimized)
								{
									popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - PhoneShell.ApplicationBar.MiniSize - content.ActualHeight;
								}
								else
								{
									popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - PhoneShell.ApplicationBar.DefaultSize - content.ActualHeight;
								}
							}
							else
							{
								popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight - content.ActualHeight;
							}
						}
					}
				}
				else
				{
					if (phase == SlidePhase.Closing || phase == SlidePhase.Closed)
					{
						if (CurrentSlide.SlideFrom == SlideFrom.TOP)
						{
							content = popup.Child as global::System.Windows.Controls.Control;
							popup.VerticalOffset = -content.ActualHeight;
						}
						else
						{
							if (CurrentSlide.SlideFrom == SlideFrom.BOTTOM)
							{
								popup.VerticalOffset = PhoneShell.RootFrame.ActualHeight;
							}
						}
					}
				}
			}
		}
		private void PrepareContent(global::System.Windows.Controls.Control content)
		{
			// Sets a fixed minimum height and the full frame width so the offset math in Open and
			// Redraw has a known banner width.
			content.MinHeight = 80d;
			content.HorizontalAlignment = global::System.Windows.HorizontalAlignment.Center;
			content.VerticalAlignment = global::System.Windows.VerticalAlignment.Center;
			content.Width = PhoneShell.RootFrame.RenderSize.Width;
			content.Tap += OnContentTapped;
			// An existing CompositeTransform is kept, so any translation it already has carries
			// over into the swipe handling.
			if (!(content.RenderTransform is CompositeTransform))
			{
				content.RenderTransform = new CompositeTransform();
				content.RenderTransformOrigin = new global::System.Windows.Point(0d, 0d);
			}
			content.ManipulationDelta += OnManipulationDelta;
			content.ManipulationCompleted += OnManipulationCompleted;
		}
		private void OnContentTapped(object sender, GestureEventArgs e)
		{
			// Taps during an opening or closing move are ignored, so Tapped fires only while the
			// banner is settled.
			if (phase == SlidePhase.Opening || phase == SlidePhase.Closing)
			{
				return;
			}
			if (this.Tapped != null)
			{
				this.Tapped(this, new global::System.EventArgs());
			}
		}
		private void OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
		{
			global::System.Windows.FrameworkElement element;
			// Once a drag starts, auto-dismiss is paused. It restarts only if the swipe snaps
			// back.
			this.dismissTimer.Stop();
			element = sender as global::System.Windows.FrameworkElement;
			double deltaX = e.DeltaManipulation.Translation.X;
			double deltaY = e.DeltaManipulation.Translation.Y;
			Point translation = element.GetTranslation();
			// Adds each drag delta to the translation so far, so the banner follows the finger on
			// both axes.
			element.SetTranslation(translation.X + deltaX, translation.Y + deltaY);
		}
		private void OnManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
		{
			global::System.Windows.Controls.Control content = sender as global::System.Windows.Controls.Control;
			// Disabled so new gestures can't start while the storyboard runs; OnSlideCompleted
			// enables it again.
			content.IsEnabled = false;
			global::System.Windows.Point velocity = e.FinalVelocities.LinearVelocity;
			Point translation = content.GetTranslation();
			Storyboard storyboard = new Storyboard();
			storyboard.FillBehavior = FillBehavior.HoldEnd;
			storyboard.Completed += OnSlideCompleted;
			// The default target snaps X back to 0 and keeps the vertical drag offset.
			global::System.Windows.Point target = new global::System.Windows.Point(0d, translation.Y);
			// A drag with no horizontal movement just enables the control again. The storyboard
			// never starts, and the dismiss timer stopped in OnManipulationDelta stays stopped.
			if (translation.X == 0d)
			{
				content.IsEnabled = true;
				return;
			}
			// Dismisses to the right when the control has moved more than half its width or is
			// flicked fast enough. For example, at width 480 a 250-pixel drag gives 500 > 480, so
			// the target becomes X = 480.
			if ((translation.X > 0d && translation.X * 2d > content.ActualWidth) || velocity.X > SwipeVelocityThreshold)
			{
				phase = SlidePhase.Closing;
				target = new global::System.Windows.Point(content.ActualWidth, translation.Y);
			}
			else
			{
				if ((translation.X < 0d && translation.X * -2d > content.ActualWidth) || velocity.X < -SwipeVelocityThreshold)
				{
					phase = SlidePhase.Closing;
					target = new global::System.Windows.Point(-content.ActualWidth, translation.Y);
				}
			}
			// Animates from the current translation to the target with an ease-out curve.
			// Completion goes to OnSlideCompleted.
			storyboard.AddSlideTransitionWithEasing(content, translation, target, new Duration(TimeSpan.FromMilliseconds(SlideDurationMilliseconds)), new CubicEase
			{
				EasingMode = EasingMode.EaseOut
			});
			storyboard.Begin();
		}
		private void OnSlideCompleted(object sender, global::System.EventArgs e)
		{
			global::System.Windows.Controls.Control content = popup.Child as global::System.Windows.Controls.Control;
			Point translation;
			translation = content.GetTranslation();
			// An X of 0 means the swipe snapped back, so the banner stays open and its
			// auto-dismiss countdown starts again.
			if (translation.X == 0d)
			{
				StartDismissTimer();
			}
			else
			{
				// Dismissed is raised before Closed, so listeners can tell a swipe-away from an
				// ordinary close.
				if (this.Dismissed != null)
				{
					this.Dismissed(this, new global::System.EventArgs());
				}
				phase = SlidePhase.Closed;
				if (this.Closed != null)
				{
					this.Closed(this, new global::System.EventArgs());
				}
			}
			content.IsEnabled = true;
		}
		/// <summary>
		/// One handler finishes both animated moves. The phase set earlier by Open or Close decides
		/// whether Opened or Closed is raised.
		/// </summary>
		private void OnPanelShown(object sender, global::System.EventArgs e)
		{
			if (phase == SlidePhase.Opening)
			{
				StartDismissTimer();
				phase = SlidePhase.Opened;
				if (this.Opened != null)
				{
					this.Opened(this, new global::System.EventArgs());
				}
			}
			else
			{
				if (phase == SlidePhase.Closing)
				{
					phase = SlidePhase.Closed;
					if (this.Closed != null)
					{
						this.Closed(this, new global::System.EventArgs());
					}
				}
			}
		}
		private void OnDismissTimerTick(object sender, global::System.EventArgs e)
		{
			this.dismissTimer.Stop();
			// Close(true) does nothing unless the phase is still Opened.
			Close(true);
		}
		private void StartDismissTimer()
		{
			// Only AUTO_DISMISS slides use the timer; other slides stay until closed or swiped.
			if (CurrentSlide.DismissType != DismissType.AUTO_DISMISS)
			{
				return;
			}
			this.dismissTimer.Stop();
			// Duration is read as milliseconds. Stopping the timer first restarts the countdown
			// from zero.
			this.dismissTimer.Interval = new global::System.TimeSpan(0, 0, 0, 0, CurrentSlide.Duration);
			this.dismissTimer.Start();
		}
		/// <summary>
		/// Opening and Closing last while an animated move or a swipe storyboard is running.
		/// </summary>
		public enum SlidePhase
		{
			Opening,
			Opened,
			Closing,
			Closed
		}
	}
}
