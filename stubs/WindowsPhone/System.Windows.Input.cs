// Stands in for System.Windows.Input on Windows Phone 8: the tap and drag (manipulation) event arguments that the
// touch screen hands to elements.
using System;

namespace System.Windows.Input
{
    /// <summary>
    /// Empty here, unlike the phone's, which has Handled and GetPosition; the manipulation
    /// arguments below carry only translation and linear velocity, not scale.
    /// </summary>
    public class GestureEventArgs : EventArgs
    {
    }

    public sealed class ManipulationDelta
    {
        internal ManipulationDelta(Point translation)
        {
            Translation = translation;
        }

        public Point Translation { get; private set; }
    }

    public sealed class ManipulationVelocities
    {
        internal ManipulationVelocities(Point linearVelocity)
        {
            LinearVelocity = linearVelocity;
        }

        public Point LinearVelocity { get; private set; }
    }

    public sealed class ManipulationDeltaEventArgs : EventArgs
    {
        internal ManipulationDeltaEventArgs(Point translation)
        {
            DeltaManipulation = new ManipulationDelta(translation);
        }

        public ManipulationDelta DeltaManipulation { get; private set; }
    }

    public sealed class ManipulationCompletedEventArgs : EventArgs
    {
        internal ManipulationCompletedEventArgs(Point linearVelocity)
        {
            FinalVelocities = new ManipulationVelocities(linearVelocity);
        }

        public ManipulationVelocities FinalVelocities { get; private set; }
    }
}
