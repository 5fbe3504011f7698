/*
 * Event arguments that carry a Slideup instance to click handlers.
 */
using System;
using RenreNex.PCL.Models.Incoming;

namespace RenreNex.PCL.Managers
{
	public class SlideupClickedEventArgs : EventArgs
	{
		public Slideup Slideup { get; set; }
	}
}
