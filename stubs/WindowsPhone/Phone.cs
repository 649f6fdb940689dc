// Stand-in for Microsoft.Phone (the frame, pages, tiles and background agents) and the Windows Phone
// toolkit's AutoCompleteBox and ToggleSwitch: only the members that the app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page { }

    /// <summary>Keeps the back stack; each navigation is queued on the dispatcher, as on the phone.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        public bool Navigate(Uri source)
        {
            Dispatcher.BeginInvoke(() =>
            {
                var assembly = Application.Current.GetType().Assembly;
                // The page path is used whole as a resource name, so a query string is not split
                // off as the phone does; every forward navigation makes a fresh page.
                using (var stream = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
                {
                    string type = XElement.Load(stream).Attribute(Application.Xaml + "Class").Value;
                    Show((PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(type)), true);
                }
            });
            return true;
        }

        public void GoBack()
        {
            Dispatcher.BeginInvoke(() => Show(backStack.Pop(), false));
        }

        public void RemoveBackEntry()
        {
            if (backStack.Count > 0)
                backStack.Pop();
        }

        private void Show(PhoneApplicationPage page, bool forward)
        {
            var current = Content as PhoneApplicationPage;
            if (current != null)
            {
                current.OnNavigatedFrom(new NavigationEventArgs());
                if (forward)
                    backStack.Push(current);
            }
            Content = page;
            page.NavigationService = new NavigationService(this);
            page.OnNavigatedTo(new NavigationEventArgs());
            page.RaiseLoaded();
        }
    }

    public class AutoCompleteBox : Control
    {
        private string text = string.Empty;

        public IEnumerable ItemsSource { get; set; }
        public event RoutedEventHandler TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                if (TextChanged != null)
                    TextChanged(this, new RoutedEventArgs());
            }
        }

        public string SearchText
        {
            get { return text; }
        }
    }

    public class ToggleSwitch : Control
    {
        private bool? isChecked = false;

        public object Header { get; set; }
        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                // Null counts as off and raises Unchecked here, where the toolkit's ToggleSwitch
                // raises Indeterminate.
                var handler = value == true ? Checked : Unchecked;
                if (handler != null)
                    handler(this, new RoutedEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class StandardTileData
    {
        public string Title { get; set; }
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
    }

    /// <summary>The phone's tiles: only the primary one.</summary>
    public class ShellTile
    {
        private static readonly ShellTile[] tiles = { new ShellTile() };

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return tiles; }
        }

        internal StandardTileData Data { get; private set; }

        public void Update(StandardTileData data)
        {
            Data = data;
        }
    }
}

namespace Microsoft.Phone.Scheduler
{
    public abstract class ScheduledTask
    {
        public string Name { get; protected set; }
        public string Description { get; set; }
    }

    public class PeriodicTask : ScheduledTask
    {
        public PeriodicTask(string name)
        {
            Name = name;
        }
    }

    /// <summary>The phone's registry of scheduled tasks, kept while the phone runs.</summary>
    public static class ScheduledActionService
    {
        /// <summary>
        /// Tasks live only in memory, so they are gone when the program exits, while the phone
        /// keeps them across app starts.
        /// </summary>
        internal static readonly Dictionary<string, ScheduledTask> Tasks = new Dictionary<string, ScheduledTask>();

        public static ScheduledTask Find(string name)
        {
            ScheduledTask task;
            Tasks.TryGetValue(name, out task);
            return task;
        }

        public static void Add(ScheduledTask action)
        {
            Tasks.Add(action.Name, action);
        }
    }

    public abstract class ScheduledTaskAgent
    {
        internal bool Completed { get; private set; }

        protected internal virtual void OnInvoke(ScheduledTask task) { }

        protected void NotifyComplete()
        {
            Completed = true;
        }
    }
}
