// The phone's screen as the host (console and tests) sees it: finds the top page, renders it as text (Render.cs)
// and performs what a finger, the keyboard, the scanner, the system and the back button do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using ZXing.Net.Mobile.Forms;
using Application = Xamarin.Forms.Application;
using AutoSuggestBox = dotMorten.Xamarin.Forms.AutoSuggestBox;

namespace SELLEZO.AndroidHost
{
    /// <summary>A failed screen command (nothing numbered so, nothing to tap, no open alert...).</summary>
    public sealed class ScreenException : Exception
    {
        public ScreenException(string message) : base(message) { }
    }

    /// <summary>
    /// The phone's screen. All work runs on the app's main thread (a thread of the host's that pumps MainLooper between
    /// calls), so any thread may call these. Each command runs the main thread until the app is quiet, then returns.
    /// </summary>
    public sealed partial class Screen
    {
        static readonly object startGate = new object();
        static Thread pumpThread;
        static readonly AutoResetEvent posted = new AutoResetEvent(false);

        // One phone: its open dialogs and the app whose pages are watched belong to the process, not to a Screen.
        static readonly List<DialogBox> dialogs = new List<DialogBox>();
        static readonly object subscriber = new object();
        static Application watchedApp;

        /// <summary>How long a command may keep the app busy before the screen is read anyway (default 10 s).</summary>
        public TimeSpan SettleTimeout { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>How far off a timer may be for the app to count as quiet (default 100 ms).</summary>
        public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(100);

        // The app's alerts, action sheets and prompts (Forms' Page.DisplayAlert and friends send these messages).
        static Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, a) => Opened(new DialogBox
            {
                Kind = "alert", Title = a.Title, Message = a.Message, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray(),
                Answer = b => a.SetResult(b != null && b == a.Accept),
            }));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, a) => Opened(new DialogBox
            {
                Kind = "actionsheet", Title = a.Title,
                Buttons = (a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToArray(),
                Answer = b => a.SetResult(b),
            }));
            MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, (page, a) => Opened(new DialogBox
            {
                Kind = "prompt", Title = a.Title, Message = a.Message, Buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToArray(),
                // Any answer but Cancel is the text typed, then OK.
                Answer = b => a.SetResult(b == null || b == a.Cancel ? null : b == a.Accept ? a.InitialValue : b),
            }));
        }

        /// <summary>Starts <paramref name="activityType"/> (the launcher) on the main thread, waits until the app is quiet.</summary>
        public static Screen Start(Type activityType, Intent intent = null)
        {
            var screen = new Screen();
            screen.Do(() => ActivityHost.Start(activityType, intent));
            return screen;
        }

        sealed class DialogBox
        {
            public string Kind, Title, Message;
            public string[] Buttons;
            public Action<string> Answer;
            public override string ToString() =>
                $"[{Kind}] {Title}{(string.IsNullOrEmpty(Message) ? "" : ": " + Message)} [{string.Join("|", Buttons)}]";
        }

        static void Opened(DialogBox dialog)
        {
            lock (dialogs) dialogs.Add(dialog);
            Console.Out.WriteLine(dialog.ToString());
        }

        /// <summary>The open alert, action sheet or prompt on top, as "[alert] title: message [OK|Cancel]"; null if none.</summary>
        public string Dialog => OnMain(() => { lock (dialogs) return dialogs.LastOrDefault()?.ToString(); });

        /// <summary>Whether an activity of the app is running (back on the first page closes it).</summary>
        public bool IsRunning => OnMain(() => ActivityHost.Current != null);

        /// <summary>The page the user sees: top popup, else top modal, else the navigation top of the selected tab.</summary>
        public Page TopPage => OnMain(() => PageChain().LastOrDefault());

        /// <summary>The lines of the last Show, numbered as <c>tap N</c> uses them.</summary>
        public IReadOnlyList<ScreenItem> Items { get; private set; } = Array.Empty<ScreenItem>();

        // ---- commands ----

        /// <summary>Renders the top page (and numbers its elements for tap and type).</summary>
        public string Show() => OnMain(Render);

        /// <summary>Runs one console command line and returns what to print: an error line if it failed, then the screen.</summary>
        public string Run(string line)
        {
            line = line.Trim();
            var (verb, rest) = Split(line);
            try
            {
                switch (verb)
                {
                    case "show": break;
                    case "tap":
                        if (int.TryParse(rest, out var n)) Tap(n); else Tap(Require(rest, "tap N|TEXT"));
                        break;
                    case "type":
                        var (what, text) = Split(rest);
                        if (!int.TryParse(what, out var m)) throw new ScreenException("usage: type N TEXT");
                        Type(m, text);
                        break;
                    case "answer": Answer(Require(rest, "answer BUTTON")); break;
                    case "scan": Scan(Require(rest, "scan TEXT")); break;
                    case "open": Open(Require(rest, "open URI")); break;
                    case "push":
                        var (url, message) = Split(rest);
                        Push(Require(url, "push URL TEXT"), message);
                        break;
                    case "drag":
                        var (from, to) = Split(rest);
                        if (!int.TryParse(from, out var f) || !int.TryParse(to, out var t)) throw new ScreenException("usage: drag FROM TO");
                        Drag(f, t);
                        break;
                    case "wait":
                        if (!double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds) || seconds < 0)
                            throw new ScreenException("usage: wait SECONDS");
                        Wait(TimeSpan.FromSeconds(seconds));
                        break;
                    case "notifications":
                        if (rest != "on" && rest != "off") throw new ScreenException("usage: notifications on|off");
                        Notifications(rest == "on");
                        break;
                    case "back": Back(); break;
                    case "quit": Quit(); return "";
                    default: throw new ScreenException("commands: show, tap N|TEXT, type N TEXT, drag FROM TO, answer BUTTON, scan TEXT, open URI, push URL TEXT, wait SECONDS, notifications on|off, back, quit");
                }
            }
            catch (ScreenException e)
            {
                return "? " + e.Message + Environment.NewLine + (IsRunning ? Show() : "");
            }
            return IsRunning ? Show() : "";
        }

        /// <summary>Taps the element numbered <paramref name="number"/> in the last Show.</summary>
        public void Tap(int number) => Do(() => { NoDialog(); TapItem(Item(number)); });

        /// <summary>Taps the first visible element whose text is <paramref name="text"/> (else contains it).</summary>
        public void Tap(string text) => Do(() => { NoDialog(); TapItem(FindItem(text)); });

        /// <summary>Types into the Entry/Editor/SearchBar/AutoSuggestBox (or picks in the Picker) numbered <paramref name="number"/>.</summary>
        public void Type(int number, string text) => Do(() => { NoDialog(); TypeInto(Item(number), text ?? ""); });

        /// <summary>Types into the first visible text field whose text or placeholder is <paramref name="field"/>.</summary>
        public void Type(string field, string text) => Do(() => { NoDialog(); TypeInto(FindItem(field, i => i.Target is InputView || i.Target is SearchBar || i.Target is AutoSuggestBox || i.Target is Picker || i.Target is EntryCell), text ?? ""); });

        /// <summary>
        /// Long-presses the row numbered <paramref name="from"/> (or an element in it) and drops it on the row numbered
        /// <paramref name="to"/>, in a list that the app's ordering effect lets be sorted. What the effect's drop does, with
        /// no native adapter to run: ChangeOrdinal on the list's items.
        /// </summary>
        public void Drag(int from, int to) => Do(() =>
        {
            NoDialog();
            Row row = RowOf(Item(from)), target = RowOf(Item(to));
            if (row == null || target == null || row.Owner != target.Owner || !(row.Owner is ListView list))
                throw new ScreenException("drag takes two rows of one list");
            if (!list.Effects.OfType<SELLEZO.Droid.Renderers.DragAndDropListView.ListViewSortableEffect>().Any()
                || !SELLEZO.Controls.DragAndDropListView.Sorting.GetIsSortable(list))
                throw new ScreenException("the list's rows cannot be dragged now");
            (list.ItemsSource as SELLEZO.Controls.DragAndDropListView.IOrderable)?.ChangeOrdinal(row.Index, target.Index);
        });

        /// <summary>The user waits: the main thread runs for <paramref name="time"/> (the app's timers with it).</summary>
        public void Wait(TimeSpan time) => Do(() =>
        {
            for (var end = DateTime.UtcNow + time; DateTime.UtcNow < end; Thread.Sleep(10))
                MainLooper.RunPending();
        });

        /// <summary>
        /// The user leaves the app for Android's settings, turns its notifications on or off there and comes back
        /// (OnPause, OnStop: the Forms app sleeps; OnRestart, OnStart, OnResume: it resumes).
        /// </summary>
        public void Notifications(bool on) => Do(() =>
        {
            ActivityHost.Sleep();
            AndroidDevice.NotificationsEnabled = on;
            ActivityHost.Wake();
        });

        /// <summary>Presses <paramref name="button"/> in the open alert or action sheet (for a prompt: the text typed, or Cancel).</summary>
        public void Answer(string button) => Do(() =>
        {
            DialogBox dialog;
            lock (dialogs) dialog = dialogs.LastOrDefault();
            if (dialog == null) throw new ScreenException("no alert is open");
            var chosen = dialog.Buttons.FirstOrDefault(b => b == button) ?? dialog.Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase));
            if (chosen == null && dialog.Kind != "prompt")
                throw new ScreenException($"the {dialog.Kind} has no button \"{button}\": [{string.Join("|", dialog.Buttons)}]");
            lock (dialogs) dialogs.Remove(dialog);
            dialog.Answer(chosen ?? button);
        });

        /// <summary>Holds a barcode in front of the visible scanner view.</summary>
        public void Scan(string text, ZXing.BarcodeFormat? format = null) => Do(() =>
        {
            NoDialog();
            Render();
            var scanner = Items.Select(i => i.Target).OfType<ZXingScannerView>().FirstOrDefault()
                ?? throw new ScreenException("no scanner view is visible");
            var formats = scanner.Options?.PossibleFormats;
            var chosen = format ?? GuessFormat(text, formats);
            if (!scanner.RaiseScanResult(text, chosen))
                throw new ScreenException("the scanner is not scanning" + (formats?.Count > 0 ? " (or not for " + chosen + ")" : ""));
        });

        /// <summary>
        /// Android delivers a link (app link, shortcut) to the running app as a VIEW intent with the URI, when an intent
        /// filter of the manifest's launcher takes it; otherwise no app on the phone opens it.
        /// </summary>
        public void Open(string uri) => Do(() =>
        {
            if (!Uri.TryCreate(uri, UriKind.Absolute, out var parsed)) throw new ScreenException("not an absolute URI: " + uri);
            if (!Launcher.Opens(parsed)) throw new ScreenException("no app on the phone opens " + uri);
            ActivityHost.NewIntent(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)));
            // Forms' Android activity hands VIEW intents with data to Application.OnAppLinkRequestReceived; the Android
            // stand-in's FormsAppCompatActivity does not, so the host does it here.
            Application.Current?.SendOnAppLinkRequestReceived(parsed);
        });

        /// <summary>A push message arrives: the Marketing Cloud stand-in's inbox holds it.</summary>
        public void Push(string url, string text) => Do(() =>
        {
            SELLEZO.Stubs.MarketingCloud.PushInbox.Deliver(url, text ?? "");
        });

        /// <summary>Android's back button: the open dialog, else the activity (which the app may give to the top popup).</summary>
        public void Back() => Do(() =>
        {
            DialogBox dialog;
            lock (dialogs) dialog = dialogs.LastOrDefault();
            if (dialog != null)
            {
                lock (dialogs) dialogs.Remove(dialog);
                dialog.Answer(null);
                return;
            }
            var activity = ActivityHost.Current ?? throw new ScreenException("the app is not running");
            // An activity that overrides OnBackPressed decides itself (the app's MainActivity hands popups back itself);
            // otherwise back goes to the top popup first, as Rg.Plugins.Popup's Android part does.
            var handler = activity.GetType().GetMethod(nameof(Activity.OnBackPressed), System.Type.EmptyTypes);
            if (handler.DeclaringType.Assembly != typeof(Activity).Assembly) ActivityHost.BackPressed();
            else Rg.Plugins.Popup.Popup.SendBackPressed(() => ActivityHost.BackPressed());
        });

        /// <summary>Sends the app to the background (OnPause, OnStop: the Forms app sleeps).</summary>
        public void Quit() => Do(() => ActivityHost.Sleep());

        /// <summary>Runs <paramref name="action"/> on the main thread, then the main thread until the app is quiet.</summary>
        public void Do(Action action) => OnMain(() =>
        {
            action();
            if (!Settle()) Console.Out.WriteLine($"[host] the app is still busy after {SettleTimeout.TotalSeconds:0.#} s");
            return true;
        });

        /// <summary>
        /// Runs the main thread until the app is quiet (or SettleTimeout); false if it did not get quiet. Async handlers
        /// that only wait for the user (an open dialog; nothing due, no HTTP for a second) count as quiet.
        /// </summary>
        public bool Settle() => OnMain(() =>
        {
            var deadline = DateTime.UtcNow + SettleTimeout;
            var slice = TimeSpan.FromMilliseconds(250);
            int idleSlices = 0;
            while (true)
            {
                EnablePages();
                var left = deadline - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) return false;
                if (MainLooper.RunUntilIdle(left < slice ? left : slice, Quiet))
                {
                    if (EnablePages()) continue;
                    return true;
                }
                bool waiting = MainLooper.PendingRequests == 0 && MainLooper.RunPending() == 0;
                idleSlices = waiting ? idleSlices + 1 : 0;
                bool dialogOpen;
                lock (dialogs) dialogOpen = dialogs.Count > 0;
                if (waiting && (dialogOpen || idleSlices >= 4)) return true;
            }
        });

        /// <summary>Runs <paramref name="func"/> on the app's main thread and returns its result.</summary>
        public T OnMain<T>(Func<T> func)
        {
            if (MainLooper.IsMainThread) return func();
            EnsurePump();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            MainLooper.Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            posted.Set();
            if (!((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(SettleTimeout + TimeSpan.FromSeconds(50)))
                throw new TimeoutException("the app's main thread did not answer");
            return done.Task.GetAwaiter().GetResult();
        }

        // The main thread: the first thread to pump MainLooper. When nobody has yet, the host starts one that pumps all the time.
        static void EnsurePump()
        {
            lock (startGate)
            {
                if (MainLooper.Thread != null || pumpThread != null) return;
                var ready = new ManualResetEventSlim();
                pumpThread = new Thread(() =>
                {
                    MainLooper.Prepare();
                    ready.Set();
                    while (true)
                    {
                        MainLooper.RunPending();
                        posted.WaitOne(10);
                    }
                }) { IsBackground = true, Name = "main" };
                pumpThread.Start();
                ready.Wait();
            }
        }

        // Pages get IsPlatformEnabled once they are on the phone (a renderer would set it), which releases what Forms
        // holds back until then (DisplayAlert and the like). Returns whether any page was newly enabled.
        static bool EnablePages()
        {
            var app = Application.Current;
            if (app != watchedApp)
            {
                if (watchedApp != null) watchedApp.DescendantAdded -= OnDescendantAdded;
                watchedApp = app;
                if (app != null) app.DescendantAdded += OnDescendantAdded;
            }
            bool any = false;
            foreach (var page in AllPages()) any |= Enable(page);
            return any;
        }

        static void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is Page page) Enable(page);
        }

        static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static bool Enable(Page page)
        {
            try
            {
                if ((bool)isPlatformEnabled.GetValue(page)) return false;
                isPlatformEnabled.SetValue(page, true);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"[host] showing {page.GetType().Name}: {e.InnerException}");
            }
            return true;
        }

        static IEnumerable<Page> AllPages()
        {
            var roots = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main != null)
            {
                roots.Add(main);
                roots.AddRange(main.Navigation.ModalStack);
            }
            roots.AddRange(PopupNavigation.Instance.PopupStack);
            var seen = new HashSet<Page>();
            var pending = new Stack<Page>(roots);
            while (pending.Count > 0)
            {
                var page = pending.Pop();
                if (page == null || !seen.Add(page)) continue;
                yield return page;
                switch (page)
                {
                    case NavigationPage nav: foreach (var p in nav.Navigation.NavigationStack) pending.Push(p); break;
                    case MultiPage<Page> multi: foreach (var p in multi.Children) pending.Push(p); break;
                    case FlyoutPage flyout: pending.Push(flyout.Flyout); pending.Push(flyout.Detail); break;
                }
            }
        }

        /// <summary>The pages from the screen's root to the one on top (popup over modal over navigation top over tab).</summary>
        static List<Page> PageChain()
        {
            var chain = new List<Page>();
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup != null)
            {
                chain.Add(popup);
                return chain;
            }
            var main = Application.Current?.MainPage ?? (ActivityHost.Current as FormsAppCompatActivity)?.CurrentPage;
            var page = main?.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                page = page switch
                {
                    NavigationPage nav => nav.CurrentPage,
                    MultiPage<Page> multi => multi.CurrentPage,
                    FlyoutPage flyout => flyout.IsPresented ? flyout.Flyout : flyout.Detail,
                    Shell shell => shell.CurrentPage,
                    _ => null,
                };
            }
            return chain;
        }

        // ---- finding and acting on items ----

        // An open dialog covers the page, as on the phone.
        static void NoDialog()
        {
            lock (dialogs)
                if (dialogs.Count > 0) throw new ScreenException("a dialog is open: answer it (or back): " + dialogs[dialogs.Count - 1]);
        }

        ScreenItem Item(int number)
        {
            var item = Items.FirstOrDefault(i => i.Number == number);
            if (item == null) throw new ScreenException($"no element {number} (show numbers them)");
            return item;
        }

        // The list row an item is, or is inside.
        Row RowOf(ScreenItem item)
        {
            if (item.Row != null) return item.Row;
            for (var e = item.Target as Element; e != null; e = e.Parent)
                if (rows.TryGetValue(e, out var row)) return row;
            return null;
        }

        ScreenItem FindItem(string text, Func<ScreenItem, bool> filter = null)
        {
            var items = Render(false).Where(filter ?? (i => true)).ToList();
            return items.FirstOrDefault(i => i.Text == text)
                ?? items.FirstOrDefault(i => string.Equals(i.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => i.Text != null && i.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new ScreenException($"nothing visible reads \"{text}\"");
        }

        static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        void TapItem(ScreenItem item)
        {
            switch (item.Target)
            {
                case ToolbarItem toolbarItem:
                    if (!toolbarItem.IsEnabled) throw new ScreenException("the toolbar item is disabled");
                    ((IMenuItemController)toolbarItem).Activate();
                    return;
                case Page tab when item.Owner is MultiPage<Page> multi:
                    multi.CurrentPage = tab;
                    return;
                case Span span:
                    var spanTaps = span.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired <= 1).ToList();
                    if (spanTaps.Count > 0)
                    {
                        foreach (var g in spanTaps) sendTapped.Invoke(g, new object[] { item.Owner as View });
                        return;
                    }
                    TapElement(item.Owner as Element);
                    return;
                case Xamarin.Forms.GoogleMaps.Pin pin when item.Owner is Xamarin.Forms.GoogleMaps.Map map:
                    map.SendPinClicked(pin);
                    return;
                case string suggestionText when item.Owner is AutoSuggestBox box:
                    box.ChooseSuggestion(item.Row.Item);
                    Focus(box, false);
                    return;
            }
            if (item.Row != null && item.Target == null) { TapRow(item.Row); return; }
            TapElement(item.Target as Element);
        }

        void TapElement(Element element)
        {
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement v && !v.IsEnabled) throw new ScreenException($"{KindOf(e)} is disabled");
                switch (e)
                {
                    case Button button:
                        var b = (IButtonController)button;
                        b.SendPressed(); b.SendReleased(); b.SendClicked();
                        return;
                    case Xamarin.Forms.ImageButton imageButton:
                        var ib = (IButtonController)imageButton;
                        ib.SendPressed(); ib.SendReleased(); ib.SendClicked();
                        return;
                    case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return;
                    case CheckBox check: check.IsChecked = !check.IsChecked; return;
                    case RadioButton radio: radio.IsChecked = true; return;
                    case AutoSuggestBox box:
                        box.SubmitQuery();
                        Focus(box, false);
                        return;
                    case Entry _: case Editor _: case SearchBar _: case Picker _: case DatePicker _: case TimePicker _:
                        throw new ScreenException($"use type N TEXT for {KindOf(e)}");
                }
                // The app's own checkable view: a finger on a native radio button checks it.
                if (e is View checkable && !(e is Layout) && checkable.GetType().GetProperty("IsChecked") is System.Reflection.PropertyInfo isChecked
                    && isChecked.PropertyType == typeof(bool) && isChecked.CanWrite)
                {
                    isChecked.SetValue(checkable, true);
                    return;
                }
                if (e is View view)
                {
                    var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired <= 1).ToList();
                    if (taps.Count > 0)
                    {
                        foreach (var g in taps) sendTapped.Invoke(g, new object[] { view });
                        return;
                    }
                }
                if (rows.TryGetValue(e, out var row)) { TapRow(row); return; }
                if (CommandOf(e) is System.Windows.Input.ICommand command)
                {
                    var parameter = e.GetType().GetProperty("CommandParameter")?.GetValue(e);
                    if (command.CanExecute(parameter)) command.Execute(parameter);
                    return;
                }
            }
            throw new ScreenException("nothing there reacts to a tap");
        }

        void TapRow(Row row)
        {
            switch (row.Owner)
            {
                case ListView list:
                    if (row.Cell != null && !row.Cell.IsEnabled) throw new ScreenException("the row is disabled");
                    if (list.IsGroupingEnabled) list.NotifyRowTapped(row.Group, row.Index, row.Cell);
                    else list.NotifyRowTapped(row.Index, row.Cell);
                    return;
                case SelectableItemsView selectable:
                    switch (selectable.SelectionMode)
                    {
                        case SelectionMode.Single: selectable.SelectedItem = row.Item; return;
                        case SelectionMode.Multiple:
                            if (selectable.SelectedItems.Contains(row.Item)) selectable.SelectedItems.Remove(row.Item);
                            else selectable.SelectedItems.Add(row.Item);
                            return;
                    }
                    break;
            }
            throw new ScreenException("nothing there reacts to a tap");
        }

        static readonly FieldInfo isFocusedKey = typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        static void Focus(VisualElement element, bool focused)
        {
            if (isFocusedKey?.GetValue(null) is BindablePropertyKey key && element.IsFocused != focused)
                ((IElementController)element).SetValueFromRenderer(key, focused);
        }

        void TypeInto(ScreenItem item, string text)
        {
            var target = item.Target as VisualElement;
            if (target != null && !target.IsEnabled) throw new ScreenException($"{KindOf(target)} is disabled");
            switch (target)
            {
                case Entry entry:
                    if (entry.IsReadOnly) throw new ScreenException("the entry is read-only");
                    Focus(entry, true);
                    entry.Text = entry.MaxLength >= 0 && text.Length > entry.MaxLength ? text.Substring(0, entry.MaxLength) : text;
                    ((IEntryController)entry).SendCompleted();
                    Focus(entry, false);
                    return;
                case Editor editor:
                    if (editor.IsReadOnly) throw new ScreenException("the editor is read-only");
                    Focus(editor, true);
                    editor.Text = text;
                    ((IEditorController)editor).SendCompleted();
                    Focus(editor, false);
                    return;
                case SearchBar search:
                    Focus(search, true);
                    search.Text = text;
                    ((ISearchBarController)search).OnSearchButtonPressed();
                    Focus(search, false);
                    return;
                case AutoSuggestBox box:
                    Focus(box, true);
                    box.TypeText(text);
                    // Settle, not RunUntilIdle: a repeating timer or handler that never ends must not hold typing for SettleTimeout.
                    Settle();
                    // Suggestions the app opens stay listed to be tapped (tapping the box submits the text as typed).
                    if (box.IsSuggestionListOpen && box.ItemsSource?.Count > 0) return;
                    box.SubmitQuery();
                    Focus(box, false);
                    return;
                case null when item.Target is EntryCell cell:
                    cell.Text = text;
                    ((IEntryCellController)cell).SendCompleted();
                    return;
                case Picker picker:
                    var index = picker.Items.IndexOf(text);
                    if (index < 0) index = picker.Items.ToList().FindIndex(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase));
                    if (index < 0) throw new ScreenException($"the picker has no \"{text}\": [{string.Join("|", picker.Items)}]");
                    picker.SelectedIndex = index;
                    return;
                case DatePicker date:
                    if (!DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var day))
                        throw new ScreenException("not a date: " + text);
                    date.Date = day.Date;
                    return;
                case TimePicker time:
                    if (!TimeSpan.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, out var at)) throw new ScreenException("not a time: " + text);
                    time.Time = at;
                    return;
            }
            throw new ScreenException($"{item.Kind} takes no text");
        }

        static ZXing.BarcodeFormat GuessFormat(string text, IList<ZXing.BarcodeFormat> allowed)
        {
            var guess = !text.All(char.IsDigit) ? ZXing.BarcodeFormat.QR_CODE
                : text.Length == 12 ? ZXing.BarcodeFormat.UPC_A : text.Length == 13 ? ZXing.BarcodeFormat.EAN_13
                : text.Length == 8 ? ZXing.BarcodeFormat.EAN_8 : ZXing.BarcodeFormat.CODE_128;
            return allowed == null || allowed.Count == 0 || allowed.Contains(guess) ? guess : allowed[0];
        }

        static (string, string) Split(string s)
        {
            s = (s ?? "").Trim();
            int space = s.IndexOf(' ');
            return space < 0 ? (s, "") : (s.Substring(0, space), s.Substring(space + 1).Trim());
        }

        static string Require(string value, string usage) => string.IsNullOrEmpty(value) ? throw new ScreenException("usage: " + usage) : value;
    }
}
