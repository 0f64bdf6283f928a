// Stand-in for the phone's platform and renderer (no phone platform can be had here). It does the
// platform's part and no more: one UI thread, timers, alerts answered by printing them, the
// current screen drawn as text, and the taps, presses and choices a real platform would raise.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using NextTube.XF;
using Prism.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace NextTube.Host
{
    public class Phone : IPlatformServices, ISystemResourcesProvider, IDisposable
    {
        public const string Help = "Commands: tab <title>, tap <row>, pull (to refresh), press <button>, pick <picker> <item>, flip <switch>, location <lat> <lon>|denied|off|unavailable, sleep, resume, quit";

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread uiThread;
        private readonly List<Action> rows = new List<Action>();
        private readonly List<Button> buttons = new List<Button>();
        private readonly List<Picker> pickers = new List<Picker>();
        private readonly List<Switch> switches = new List<Switch>();
        private readonly List<ListView> lists = new List<ListView>();
        private string lastScreen;

        public Phone(TextWriter output)
        {
            Output = output;
            uiThread = new Thread(RunLoop) { IsBackground = true, Name = "UI" };
            uiThread.Start();
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                Output.WriteLine($"ALERT {alert.Title}: {alert.Message} [{alert.Cancel}]");
                // Every alert is answered at once with false, the cancel choice, and is only
                // printed. A real platform shows the alert and waits for the user's choice.
                alert.SetResult(false);
            });
        }

        public TextWriter Output { get; }

        public App App { get; private set; }

        public DeviceLocation Location { get; } = new DeviceLocation();

        public void Start()
        {
            Run(() =>
            {
                App = new App(new HostInitializer(Location));
                App.SendStart();
            });
        }

        /// <summary>
        /// Raises on the UI thread what a platform would for one typed command.
        /// </summary>
        public void Command(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var argument = words.Length > 1 ? words[1] : string.Empty;
            Run(() =>
            {
                Render();
                switch (words[0])
                {
                    case "tab":
                        var tabs = (TabbedPage)App.MainPage;
                        tabs.CurrentPage = tabs.Children.First(p => p.Title == argument);
                        break;
                    case "tap":
                        rows[int.Parse(argument) - 1]();
                        break;
                    case "pull":
                        lists.First().BeginRefresh();
                        break;
                    case "press":
                        buttons.First(b => b.Text == argument).SendClicked();
                        break;
                    case "pick":
                        var choice = argument.Split(' ', 2);
                        var picker = pickers[int.Parse(choice[0]) - 1];
                        picker.SelectedIndex = picker.Items.IndexOf(choice[1]);
                        break;
                    case "flip":
                        var toggle = switches[int.Parse(argument) - 1];
                        toggle.IsToggled = !toggle.IsToggled;
                        break;
                    case "location":
                        Location.Set(argument);
                        break;
                    case "sleep":
                        App.SendSleep();
                        break;
                    case "resume":
                        App.SendResume();
                        break;
                    default:
                        Output.WriteLine(Help);
                        break;
                }
            });
        }

        public void Run(Action action)
        {
            Run(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// Runs on the UI thread and waits; what it throws is thrown here.
        /// </summary>
        public T Run<T>(Func<T> function)
        {
            if (!IsInvokeRequired)
            {
                return function();
            }

            var result = new TaskCompletionSource<T>();
            queue.Add(() =>
            {
                try
                {
                    result.SetResult(function());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// The screen in front as text: tabs, title, then the visible labels, buttons, pickers,
        /// switches and list rows, numbered for the commands.
        /// </summary>
        public string Render()
        {
            rows.Clear();
            buttons.Clear();
            pickers.Clear();
            switches.Clear();
            lists.Clear();
            if (App?.MainPage == null)
            {
                return string.Empty;
            }

            App.MainPage.IsPlatformEnabled = true;
            var page = PageUtilities.GetCurrentPage(App);
            page.IsPlatformEnabled = true;
            var lines = new List<string>();
            if (page is TabbedPage tabs)
            {
                lines.Add("Tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"[{c.Title}]" : c.Title)));
                page = tabs.CurrentPage;
            }

            lines.Add($"== {page.Title} ==");
            Draw((page as ContentPage)?.Content, lines);
            return string.Join(Environment.NewLine, lines);
        }

        private void Draw(object element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    lines.Add(label.Text);
                    break;
                case Button button:
                    buttons.Add(button);
                    lines.Add($"[{button.Text}]");
                    break;
                case Image image:
                    lines.Add($"<{(image.Source as FileImageSource)?.File}>");
                    break;
                case Picker picker:
                    pickers.Add(picker);
                    lines.Add($"picker {pickers.Count}: " + string.Join(" | ", picker.Items.Select((item, i) => i == picker.SelectedIndex ? $"({item})" : item)));
                    break;
                case Switch toggle:
                    switches.Add(toggle);
                    lines.Add($"switch {switches.Count}: " + (toggle.IsToggled ? "on" : "off"));
                    break;
                case ListView list:
                    DrawList(list, lines);
                    break;
                case ScrollView scroll:
                    Draw(scroll.Content, lines);
                    break;
                case Layout<View> layout:
                    foreach (var child in layout.Children)
                    {
                        Draw(child, lines);
                    }
                    break;
            }
        }

        private void DrawList(ListView list, List<string> lines)
        {
            lists.Add(list);
            Draw(list.Header, lines);
            if (list.IsRefreshing)
            {
                lines.Add("(refreshing)");
            }

            var groups = list.IsGroupingEnabled ? list.ItemsSource?.Cast<IEnumerable>() : new[] { list.ItemsSource };
            var groupIndex = 0;
            foreach (var group in groups ?? Enumerable.Empty<IEnumerable>())
            {
                if (list.IsGroupingEnabled)
                {
                    lines.Add($"-- {CellText(CreateCell(list.GroupHeaderTemplate, group, list))} --");
                }

                var itemIndex = 0;
                foreach (var item in group ?? Enumerable.Empty<object>())
                {
                    var cell = CreateCell(list.ItemTemplate, item, list);
                    int tappedGroup = groupIndex, tappedItem = itemIndex++;
                    rows.Add(() => list.NotifyRowTapped(tappedGroup, tappedItem, cell));
                    lines.Add($"row {rows.Count}: {CellText(cell)}");
                }

                groupIndex++;
            }
        }

        private static Cell CreateCell(DataTemplate template, object item, ListView list)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, list);
            }

            var cell = (Cell)template.CreateContent();
            cell.Parent = list;
            cell.BindingContext = item;
            return cell;
        }

        private string CellText(Cell cell)
        {
            var texts = new List<string>();
            Draw((cell as ViewCell)?.View, texts);
            return string.Join(" | ", texts);
        }

        private void RunLoop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                    if (queue.Count == 0)
                    {
                        var screen = Render();
                        if (screen != lastScreen)
                        {
                            lastScreen = screen;
                            Output.WriteLine(screen);
                        }
                    }
                }
                catch (Exception e)
                {
                    Output.WriteLine($"ERROR {e}");
                }
            }
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            queue.CompleteAdding();
        }

        private class UiContext : SynchronizationContext
        {
            private readonly Phone phone;

            public UiContext(Phone phone)
            {
                this.phone = phone;
            }

            public override void Post(SendOrPostCallback callback, object state)
            {
                phone.BeginInvokeOnMainThread(() => callback(state));
            }
        }

        // The platform services Xamarin.Forms asks of a phone.
        public bool IsInvokeRequired => Thread.CurrentThread != uiThread;

        /// <summary>
        /// Always reports Android and a light theme, whatever the host is, where a real device
        /// reports its own platform and the user's theme.
        /// </summary>
        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            try
            {
                queue.Add(action);
            }
            catch (InvalidOperationException)
            {
                // A phone that has been switched off runs nothing more.
            }
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        /// <summary>
        /// The uri is only printed, not opened as a real platform would.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            Output.WriteLine($"OPEN {uri}");
        }

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Named font sizes are always 14, named colours always Color.Default and native sizes
        /// always empty, and system resources are a new empty dictionary on each call. A real
        /// platform measures and looks these up.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        /// <summary>
        /// Tickers, hashes, streams, isolated storage and quitting all throw NotSupportedException
        /// here, where a real platform provides them. So anything that animates through the ticker
        /// fails in this stub.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();
    }
}
