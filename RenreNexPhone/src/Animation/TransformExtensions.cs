using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace RenreNex.Phone.Animation
{
    /// <summary>
    /// Extensions methods used to access UI element composite transform used as its position.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Returns the composite transform used to place the UI element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static CompositeTransform GetCompositeTransform(this FrameworkElement element)
        {
            // A directly assigned composite transform takes priority over one inside a group.
            var compositeTransform = element.RenderTransform as CompositeTransform;
            if (compositeTransform != null)
                return compositeTransform;
            var transformGroup = element.RenderTransform as TransformGroup;
            if (transformGroup != null)
                return transformGroup.Children.OfType<CompositeTransform>().FirstOrDefault();
            return null;
        }

        /// <summary>
        /// Returns the location used to display the UI element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Point GetTranslation(this FrameworkElement element)
        {
            CompositeTransform compositeTransform = element.GetCompositeTransform();
            // Elements without a composite transform read as sitting at the origin.
            if (compositeTransform == null)
                return new Point(0, 0);
            return new Point((double)compositeTransform.GetValue(CompositeTransform.TranslateXProperty),
                (double)compositeTransform.GetValue(CompositeTransform.TranslateYProperty));
        }

        /// <summary>
        /// Sets the X position of the element.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="position"></param>
        public static void SetTranslation(this FrameworkElement element, Point position)
        {
            CompositeTransform compositeTransform = element.GetCompositeTransform();
            // Without a composite transform there is nothing to move, so the call does nothing
            // instead of adding a transform.
            if (compositeTransform == null)
                return;
            // Only X is written; Y in the point is ignored, so the vertical offset stays as it
            // was.
            compositeTransform.SetValue(CompositeTransform.TranslateXProperty, position.X);
            // y position is not used so far for phone because I don't support static sizing and parent
            // size paddings, so the X postion is enough (always full height).
        }

        /// <summary>
        /// The y argument is ignored as well, because the point overload writes only X.
        /// </summary>
        public static void SetTranslation(this FrameworkElement element, double x, double y)
        {
            element.SetTranslation(new Point(x, y));
        }

        public static FrameworkElement FindContentPresenterParent(this FrameworkElement element)
        {
            // Returns the direct parent only when it is a content presenter, otherwise the element
            // itself, so the result is never null.
            var parent = VisualTreeHelper.GetParent(element) as FrameworkElement;
            if (parent is ContentPresenter)
                return parent;
            return element;
        }
    }
}
