// Stands in for the Windows Phone 8 XAML controls (System.Windows.Controls and .Primitives): plain holders of the
// members the project's files use.
using System;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public Control()
        {
            IsEnabled = true;
        }

        public bool IsEnabled { get; set; }
    }

    public class UserControl : Control
    {
    }

    public class ContentPresenter : FrameworkElement
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>A layer over the page; the child is shown VerticalOffset down from the top of the screen.</summary>
    public sealed class Popup : FrameworkElement
    {
        private static readonly DependencyProperty VerticalOffsetProperty = new DependencyProperty("VerticalOffset", typeof(Popup), 0d);
        private UIElement child;

        public UIElement Child
        {
            get { return child; }
            set
            {
                child = value;
                if (value != null)
                    value.VisualParent = this;
            }
        }

        public bool IsOpen { get; set; }

        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }
    }
}
