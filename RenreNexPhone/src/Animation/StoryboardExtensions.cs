using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Extensions to make working with silverlight animations more convenient.
    /// </summary>
    public static class StoryboardExtensions
    {
        /// <summary>
        /// Creates and returns a new DoubleAnimation to go from start to end over duration.
        /// Uses a SineEase in EaseInOut mode.
        /// The returned timeline must be added with AddTargetedTimeline before it can be animated.
        /// </summary>
        public static Timeline AddSineEaseAnimation(this Storyboard target, Duration duration, double start, double end)
        {
            // EaseInOut makes the value start and finish slowly and move fastest at the middle of
            // the duration.
            SineEase easingFunction = new SineEase { EasingMode = EasingMode.EaseInOut };
            return AddDoubleAnimation(target, duration, start, end, easingFunction);
        }

        /// <summary>
        /// Creates and returns a new DoubleAnimation to go from start to end over duration.
        /// Applies the given easing function to the DoubleAnimation.
        /// The returned timeline must be added with AddTargetedTimeline before it can be animated.
        /// </summary>
        public static Timeline AddDoubleAnimation(this Storyboard target, Duration duration, double start, double end, IEasingFunction easingFunction)
        {
            // Although the method is named Add, the storyboard is not changed here; the caller
            // must still pass the result to AddTargetedTimeline.
            DoubleAnimation animation = new DoubleAnimation();
            animation.From = start;
            animation.To = end;
            animation.Duration = duration;
            animation.EasingFunction = easingFunction;
            return animation;
        }

        /// <summary>
        /// Applies a created storyboard animation to the given dependency property of a target.
        /// </summary>
        /// <param name="animation">The animation to target.</param>
        /// <param name="target">The target's DependencyObject which has the dependency property.</param>
        /// <param name="timeline">The created storyboard animation timeline to apply to this target and dependency property.</param>
        /// <param name="dependencyProperty">The DependencyProperty to animate on the target.</param>
        public static void AddTargetedTimeline(this Storyboard animation, DependencyObject target, Timeline timeline, DependencyProperty dependencyProperty)
        {
            // A null property would fail later inside PropertyPath, so it is rejected here with
            // the parameter's name.
            if (dependencyProperty == null)
                throw new ArgumentNullException("dependencyProperty");

            // Target and property must both be set on the timeline before the storyboard begins,
            // or the storyboard cannot resolve what to animate.
            Storyboard.SetTarget(timeline, target);
            Storyboard.SetTargetProperty(timeline, new PropertyPath(dependencyProperty));
            animation.Children.Add(timeline);
        }

        /// <summary>
        /// Convenience method to allow animating a position's X from a starting position to an ending position over the given duration.
        /// </summary>
        /// <param name="animation">The animation to target.</param>
        /// <param name="target">The target to apply the transform change.</param>
        /// <param name="from">The starting position.</param>
        /// <param name="to">The ending position.</param>
        /// <param name="duration">The duration of the animation.</param>
        public static void AddSlideTransition(this Storyboard animation, FrameworkElement target, Point from, Point to, Duration duration)
        {
            // A null easing function gives linear motion from start to end.
            animation.AddSlideTransitionWithEasing(target, from, to, duration, null);
        }

        /// <summary>
        /// Convenience method to allow animating a position's X from a starting position to an ending position over the given duration.
        /// The animation uses the given easing function to traverse the path.
        /// </summary>
        /// <param name="animation">The animation to target.</param>
        /// <param name="target">The target to apply the transform change.</param>
        /// <param name="from">The starting position.</param>
        /// <param name="to">The ending position.</param>
        /// <param name="duration">The duration of the animation.</param>
        /// <param name="easingFunction">The easing function of the animation.</param>
        public static void AddSlideTransitionWithEasing(this Storyboard animation, FrameworkElement target, Point from, Point to, Duration duration, IEasingFunction easingFunction)
        {
            // The transform must already be a CompositeTransform, because the timeline targets its
            // TranslateX property; only X is animated, so from.Y and to.Y have no effect.
            animation.AddTargetedTimeline(target.RenderTransform, animation.AddDoubleAnimation(duration, from.X, to.X, easingFunction), System.Windows.Media.CompositeTransform.TranslateXProperty);
        }
    }
}
