// Stand-in for Silverlight for Windows Phone (System.Windows and its namespaces): only the members
// that the app calls, with a small XAML reader behind Application.LoadComponent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }

        public Application()
        {
            Current = this;
        }

        /// <summary>Reads "/Assembly;component/File.xaml" from the assembly's resources into the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                Fill(component, XElement.Load(stream), component);
            }
        }

        private static void Fill(object target, XElement xml, object owner)
        {
            foreach (var attribute in xml.Attributes())
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name == Xaml + "Name")
                    name = "Name";
                else if (attribute.Name.Namespace != XNamespace.None || name.Contains('.') || attribute.Value.StartsWith("{"))
                    continue;
                var ev = target.GetType().GetEvent(name);
                var property = target.GetType().GetProperty(name);
                if (ev != null)
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, owner, attribute.Value));
                else if (property != null)
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Only enum, bool and string-assignable properties are set; any other type,
                    // such as a number, brush or margin, is ignored here.
                    if (type.IsEnum)
                        property.SetValue(target, Enum.Parse(type, attribute.Value));
                    else if (type == typeof(bool))
                        property.SetValue(target, bool.Parse(attribute.Value));
                    else if (type.IsAssignableFrom(typeof(string)))
                        property.SetValue(target, attribute.Value);
                }
            }
            foreach (var element in xml.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                string ns = element.Name.NamespaceName;
                string typeName = (ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls") + "." + element.Name.LocalName;
                var child = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null));
                Fill(child, element, owner);
                if (target is Panel)
                    ((Panel)target).Children.Add((UIElement)child);
                else
                    ((ContentControl)target).Content = child;
            }
        }
    }

    public class DependencyObject
    {
        public Threading.Dispatcher Dispatcher
        {
            get { return Threading.Dispatcher.UI; }
        }
    }

    public enum Visibility { Visible, Collapsed }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        internal virtual IEnumerable<UIElement> Items
        {
            get { return Enumerable.Empty<UIElement>(); }
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            return Tree(this, false).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }

        internal static IEnumerable<UIElement> Tree(UIElement element, bool visibleOnly)
        {
            if (visibleOnly && element.Visibility == Visibility.Collapsed)
                return Enumerable.Empty<UIElement>();
            return new[] { element }.Concat(element.Items.SelectMany(e => Tree(e, visibleOnly)));
        }

        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public static class MessageBox
    {
        internal static IO.TextWriter Output = Console.Out;

        public static void Show(string messageBoxText)
        {
            // Prints and returns at once; Silverlight's MessageBox.Show blocks until dismissed and
            // returns a MessageBoxResult.
            Output.WriteLine("MessageBox: " + messageBoxText);
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>The UI thread's queue; also its SynchronizationContext, counting outstanding operations.</summary>
    public class Dispatcher : SynchronizationContext
    {
        internal static readonly Dispatcher UI = new Dispatcher();
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private int outstanding;

        public void BeginInvoke(Action a)
        {
            queue.Add(a);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref outstanding);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref outstanding);
        }

        /// <summary>Runs queued work until nothing is queued or outstanding, or the time limit passes.</summary>
        internal void RunUntilIdle(TimeSpan limit)
        {
            // Queued work runs only inside this call, on the caller's thread, unlike Silverlight's
            // dispatcher, whose loop keeps the UI thread running.
            var stop = DateTime.UtcNow + limit;
            Action action;
            while (DateTime.UtcNow < stop)
            {
                if (queue.TryTake(out action, 20))
                    action();
                else if (Volatile.Read(ref outstanding) == 0 && queue.Count == 0)
                    return;
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> Items
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : base.Items; }
        }
    }

    public class UserControl : ContentControl { }

    public class Panel : FrameworkElement
    {
        private readonly List<UIElement> children = new List<UIElement>();

        public List<UIElement> Children
        {
            get { return children; }
        }

        internal override IEnumerable<UIElement> Items
        {
            get { return children; }
        }
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }

        public void RemoveBackEntry()
        {
            frame.RemoveBackEntry();
        }
    }

    public class NavigationEventArgs : EventArgs { }
}

// ForecastDay and CitiesVM name these namespaces in their using lines; nothing of them is called.
namespace System.Windows.Ink
{
    internal class Stroke { }
}

namespace System.Windows.Media.Animation
{
    internal class Storyboard { }
}
