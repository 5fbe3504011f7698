// Stands in for System.Windows.Media and .Media.Animation on Windows Phone 8: render transforms, the visual tree
// lookup, and storyboards that run to their end (their targets take the end values) and then raise Completed on
// the UI dispatcher.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public class Transform : DependencyObject
    {
    }

    public sealed class CompositeTransform : Transform
    {
        public static readonly DependencyProperty TranslateXProperty = new DependencyProperty("TranslateX", typeof(CompositeTransform), 0d);
        public static readonly DependencyProperty TranslateYProperty = new DependencyProperty("TranslateY", typeof(CompositeTransform), 0d);
    }

    public sealed class TransformGroup : Transform
    {
        private readonly List<Transform> children = new List<Transform>();

        public List<Transform> Children { get { return children; } }
    }

    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference)
        {
            var element = reference as UIElement;
            return element == null ? null : element.VisualParent;
        }
    }
}

namespace System.Windows.Media.Animation
{
    public interface IEasingFunction
    {
    }

    public enum EasingMode
    {
        EaseOut,
        EaseInOut,
    }

    public abstract class EasingFunctionBase : DependencyObject, IEasingFunction
    {
        public EasingMode EasingMode { get; set; }
    }

    public sealed class SineEase : EasingFunctionBase
    {
    }

    public sealed class CubicEase : EasingFunctionBase
    {
    }

    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; }
        public FillBehavior FillBehavior { get; set; }

        internal DependencyObject Target { get; set; }

        /// <summary>Sets the animated property of the target to the value it has at the end.</summary>
        internal abstract void RunToEnd();
    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public IEasingFunction EasingFunction { get; set; }

        internal override void RunToEnd()
        {
            var path = (PropertyPath)GetValue(Storyboard.TargetPropertyProperty);
            var property = path.Resolve(Target);
            if (To.HasValue)
                Target.SetValue(property, To.Value);
            else if (From.HasValue)
                Target.SetValue(property, From.Value);
        }
    }

    public sealed class Storyboard : Timeline
    {
        public static readonly DependencyProperty TargetPropertyProperty = new DependencyProperty("TargetProperty", typeof(Timeline), null);

        private readonly List<Timeline> children = new List<Timeline>();
        private int run;

        public List<Timeline> Children { get { return children; } }

        public event EventHandler Completed;

        public static void SetTarget(Timeline timeline, DependencyObject target)
        {
            timeline.Target = target;
        }

        public static void SetTargetProperty(Timeline element, PropertyPath path)
        {
            element.SetValue(TargetPropertyProperty, path);
        }

        /// <summary>Runs every child to its end at once; Completed follows on the UI dispatcher.</summary>
        public void Begin()
        {
            int thisRun = ++run;
            foreach (var child in children)
                child.RunToEnd();
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var handler = Completed;
                if (thisRun == run && handler != null)
                    handler(this, EventArgs.Empty);
            });
        }

        /// <summary>Stops the storyboard: a Completed not yet raised is dropped. The end values are held.</summary>
        public void Stop()
        {
            run++;
        }

        internal override void RunToEnd()
        {
            foreach (var child in children)
                child.RunToEnd();
        }
    }
}
