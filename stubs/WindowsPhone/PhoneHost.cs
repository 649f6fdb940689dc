// Stand-in for the phone's shell and its user: opens the app's start page from its manifest, then reads
// commands, one a line: "type NAME TEXT", "tap NAME-OR-CONTENT", "back", "agent" (runs the background
// agent and prints the tiles), "quit". After each it runs the queued work until the app is idle and
// prints the page.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Scheduler;
using Microsoft.Phone.Shell;

namespace WindowsPhone
{
    public static class PhoneHost
    {
        private static readonly TimeSpan Limit = TimeSpan.FromSeconds(30);

        public static void Run(Application app, TextReader input, TextWriter output)
        {
            SynchronizationContext.SetSynchronizationContext(Dispatcher.UI);
            MessageBox.Output = output;
            var frame = (PhoneApplicationFrame)app.RootVisual;
            XElement manifest;
            using (var stream = app.GetType().Assembly.GetManifestResourceStream("Properties/WMAppManifest.xml"))
                manifest = XElement.Load(stream);
            frame.Navigate(new Uri("/" + manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask").Attribute("NavigationPage").Value, UriKind.Relative));

            for (string line = ""; line != null; line = input.ReadLine())
            {
                string[] words = line.Split(new[] { ' ' }, 3);
                var element = words.Length > 1 ? Find(frame, words[0] == "type" ? words[1] : line.Substring(words[0].Length + 1)) : null;
                if (words[0] == "quit")
                    return;
                if (words[0] == "back" && !frame.CanGoBack)
                {
                    output.WriteLine("(the app is closed)");
                    return;
                }
                if (words[0] == "back")
                    frame.GoBack();
                else if (words[0] == "agent")
                    RunAgent(manifest, output);
                else if (element is AutoCompleteBox && words.Length > 2)
                    ((AutoCompleteBox)element).Text = words[2];
                else if (element is Button && words[0] == "tap")
                    ((Button)element).RaiseClick();
                else if (element is ToggleSwitch && words[0] == "tap")
                    ((ToggleSwitch)element).IsChecked = ((ToggleSwitch)element).IsChecked != true;
                else if (line.Length > 0)
                    output.WriteLine("Can't do that here: " + line);
                Dispatcher.UI.RunUntilIdle(Limit);
                Print(frame, output);
            }
        }

        /// <summary>Runs the manifest's agent for the registered task, as the phone does, and prints the tiles.</summary>
        private static void RunAgent(XElement manifest, TextWriter output)
        {
            var task = ScheduledActionService.Tasks.Values.OfType<PeriodicTask>().FirstOrDefault();
            if (task == null)
            {
                output.WriteLine("No background task is scheduled.");
                return;
            }
            var agent = manifest.Descendants().First(e => e.Name.LocalName == "BackgroundServiceAgent");
            // The agent runs at once on demand, in the app's own process and on its dispatcher, so
            // it shares the app's static state; the phone runs periodic agents about every thirty
            // minutes in a separate process.
            var taskAgent = (ScheduledTaskAgent)Activator.CreateInstance(Assembly.Load(agent.Attribute("Source").Value).GetType(agent.Attribute("Type").Value));
            taskAgent.OnInvoke(task);
            // The agent gets up to Limit, thirty seconds, to finish, where the phone allows a
            // periodic agent about twenty-five.
            Dispatcher.UI.RunUntilIdle(Limit);
            if (!taskAgent.Completed)
                output.WriteLine("The background agent did not complete.");
            foreach (var tile in ShellTile.ActiveTiles.Where(t => t.Data != null))
                output.Write("Tile: " + tile.Data.Title + "\n" + tile.Data.BackContent);
        }

        private static UIElement Find(PhoneApplicationFrame frame, string name)
        {
            return FrameworkElement.Tree(frame, true).FirstOrDefault(e => ((FrameworkElement)e).Name == name || (e is Button && name.Equals(((Button)e).Content)));
        }

        private static void Print(PhoneApplicationFrame frame, TextWriter output)
        {
            output.WriteLine("== " + frame.Content.GetType().Name + " ==");
            foreach (var element in FrameworkElement.Tree(frame, true))
            {
                if (element is TextBlock)
                    output.WriteLine(((TextBlock)element).Text);
                else if (element is Button)
                    output.WriteLine("[" + ((Button)element).Content + "]");
                else if (element is ToggleSwitch)
                    output.WriteLine(((ToggleSwitch)element).Header + ": " + (((ToggleSwitch)element).IsChecked == true ? "On" : "Off"));
                else if (element is AutoCompleteBox)
                {
                    var box = (AutoCompleteBox)element;
                    output.WriteLine(box.Name + ": " + box.Text);
                    foreach (var item in (box.Text.Length > 0 && box.ItemsSource != null ? box.ItemsSource.Cast<object>() : Enumerable.Empty<object>()))
                    {
                        if (item.ToString().StartsWith(box.Text, StringComparison.OrdinalIgnoreCase))
                            output.WriteLine("  " + item);
                    }
                }
            }
        }
    }
}
