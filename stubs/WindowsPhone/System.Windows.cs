// Stands in for the Windows Phone 8 Silverlight core (System.Windows): the application and its deployment's
// UI dispatcher, dependency objects and properties, elements with a plain layout, and the message box.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        private static Application current;

        public Application()
        {
            current = this;
            Host = new SilverlightHost();
        }

        /// <summary>The running application; the phone's app object is missing, so a plain one is made on first use.</summary>
        public static Application Current
        {
            get
            {
                if (current == null)
                    new Application();
                return current;
            }
        }

        /// <summary>Set by the app at start (a PhoneApplicationFrame on a phone).</summary>
        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Raised by the UI dispatcher for an exception its work item let out; true if a handler handled it.</summary>
        internal bool OnUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
            var handler = UnhandledException;
            if (handler != null)
                handler(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    /// <summary>The deployed app; holds the one UI dispatcher the start runs.</summary>
    public class Deployment
    {
        private static readonly Deployment current = new Deployment();
        private readonly Dispatcher dispatcher = new Dispatcher();

        public static Deployment Current { get { return current; } }

        public Dispatcher Dispatcher { get { return dispatcher; } }
    }

    public class DependencyProperty
    {
        private static readonly List<DependencyProperty> registered = new List<DependencyProperty>();

        internal DependencyProperty(string name, Type ownerType, object defaultValue)
        {
            Name = name;
            OwnerType = ownerType;
            DefaultValue = defaultValue;
            lock (registered)
                registered.Add(this);
        }

        internal string Name { get; private set; }
        internal Type OwnerType { get; private set; }
        internal object DefaultValue { get; private set; }

        /// <summary>The property of this name that the target's type has, or null.</summary>
        internal static DependencyProperty Find(string name, DependencyObject target)
        {
            // The target's types register their properties when their statics first run.
            for (var type = target.GetType(); type != null; type = type.BaseType)
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            lock (registered)
                return registered.Find(p => p.Name == name && p.OwnerType.IsInstanceOfType(target));
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    /// <summary>Names a property to animate, either by a dependency property or by a "(Name)" path.</summary>
    public sealed class PropertyPath
    {
        private readonly string path;
        private readonly DependencyProperty property;

        public PropertyPath(string path)
        {
            this.path = path;
        }

        public PropertyPath(DependencyProperty property)
        {
            this.property = property;
        }

        internal DependencyProperty Resolve(DependencyObject target)
        {
            if (property != null)
                return property;
            var found = DependencyProperty.Find(path.Trim('(', ')'), target);
            if (found == null)
                throw new InvalidOperationException("Cannot resolve TargetProperty " + path + " on " + target.GetType().Name + ".");
            return found;
        }
    }

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Size
    {
        public Size(double width, double height) : this()
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) : this()
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; private set; }
    }

    public enum FillBehavior
    {
        HoldEnd,
    }

    public enum HorizontalAlignment
    {
        Center,
    }

    public enum VerticalAlignment
    {
        Center,
    }

    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }

        public virtual Size RenderSize { get { return new Size(0d, 0d); } }

        /// <summary>The element holding this one (set by the holder), read by VisualTreeHelper.</summary>
        internal DependencyObject VisualParent { get; set; }

        public event EventHandler<GestureEventArgs> Tap;
        public event EventHandler<ManipulationDeltaEventArgs> ManipulationDelta;
        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        /// <summary>Layout is worked out when a size is read, so there is nothing left to do here.</summary>
        public void UpdateLayout()
        {
        }

        /// <summary>The touch screen: a finger taps the element.</summary>
        internal void RaiseTap()
        {
            var handler = Tap;
            if (handler != null)
                handler(this, new GestureEventArgs());
        }

        /// <summary>The touch screen: a finger drags the element by a translation and lets go at a velocity.</summary>
        internal void RaiseDrag(Point translation, Point finalVelocity)
        {
            var delta = ManipulationDelta;
            if (delta != null)
                delta(this, new ManipulationDeltaEventArgs(translation));
            var completed = ManipulationCompleted;
            if (completed != null)
                completed(this, new ManipulationCompletedEventArgs(finalVelocity));
        }
    }

    /// <summary>A plain layout: an element is as wide as its Width and as high as its MinHeight.</summary>
    public class FrameworkElement : UIElement
    {
        public FrameworkElement()
        {
            Width = double.NaN;
        }

        public double Width { get; set; }
        public double MinHeight { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public double ActualWidth { get { return double.IsNaN(Width) ? 0d : Width; } }
        public double ActualHeight { get { return MinHeight; } }

        public override Size RenderSize { get { return new Size(ActualWidth, ActualHeight); } }
    }

    public enum MessageBoxButton
    {
        OK,
    }

    public enum MessageBoxResult
    {
        None,
        OK,
    }

    public static class MessageBox
    {
        /// <summary>Prints the dialog. No one is at the phone to press a button, so it answers None.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            WindowsPhone.Screen.Show("message box \"" + caption + "\": " + messageBoxText + " [" + button + "]");
            return MessageBoxResult.None;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        private readonly Content content = new Content();

        public Content Content { get { return content; } }
    }

    /// <summary>The screen: a WVGA phone at scale factor 100.</summary>
    public class Content
    {
        public int ScaleFactor { get { return 100; } }
    }
}
