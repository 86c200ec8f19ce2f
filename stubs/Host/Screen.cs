// Stand-in for the phone's screen and touch input. There are no native views here: the screen is the
// Xamarin.Forms element tree of what is on top (the app's MainPage, the menu when it is presented, the
// popups above it and any open alert), printed as text; a tap or typed text is passed to the element
// the way the Android renderers pass a finger or the keyboard to it. Runs on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using SignaturePad.Forms;
using Spillman.Xamarin.Forms.ColorPicker;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SYRINOR.Host
{
    /// <summary>An open alert or action sheet, answered by tapping one of its buttons.</summary>
    public sealed class Dialog
    {
        public string Kind;
        public string Title;
        public string Message;
        public List<string> Buttons = new List<string>();
        internal Action<string> Answer;
        internal Action Dismiss;
    }

    public sealed class Screen
    {
        /// <summary>The popup pages above the main page, bottom first (the popup plug-in's stack).</summary>
        public Func<IReadOnlyList<Page>> Popups = () => Array.Empty<Page>();

        /// <summary>Called with every WebView that appears.</summary>
        public Action<WebView> WebViewFound;

        /// <summary>Receives what the app's Appearing and Disappearing handlers throw.</summary>
        public Action<Exception> Error = _ => { };

        public readonly List<Dialog> Dialogs = new List<Dialog>();

        readonly HashSet<Page> appeared = new HashSet<Page>();
        readonly HashSet<WebView> webViews = new HashSet<WebView>();
        readonly Dictionary<Element, string> names = new Dictionary<Element, string>();
        readonly Dictionary<ItemsView, Dictionary<object, View>> itemViews = new Dictionary<ItemsView, Dictionary<object, View>>();
        static readonly Dictionary<Type, FieldInfo[]> nameFields = new Dictionary<Type, FieldInfo[]>();

        public void Reset()
        {
            Dialogs.Clear();
            appeared.Clear();
            webViews.Clear();
            names.Clear();
            itemViews.Clear();
        }

        static Page MainPage => Application.Current?.MainPage;

        /// <summary>The page shown in the main area: a menu page's detail, a navigation page's top page.</summary>
        public static Page Current(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case FlyoutPage flyout: page = flyout.Detail; break;
                    case NavigationPage navigation when navigation.CurrentPage != null: page = navigation.CurrentPage; break;
                    case TabbedPage tabs when tabs.CurrentPage != null: page = tabs.CurrentPage; break;
                    default: return page;
                }
            }
        }

        static FlyoutPage Flyout(Page page)
        {
            while (page != null)
            {
                if (page is FlyoutPage flyout)
                    return flyout;
                page = (page as NavigationPage)?.CurrentPage ?? (page as TabbedPage)?.CurrentPage;
            }
            return null;
        }

        /// <summary>The pages a phone has on screen, root first: the main page's chain, then the popups.</summary>
        IEnumerable<Page> ShownPages()
        {
            var page = MainPage;
            while (page != null)
            {
                yield return page;
                switch (page)
                {
                    case FlyoutPage flyout:
                        if (flyout.Flyout != null)
                            yield return flyout.Flyout;
                        page = flyout.Detail;
                        break;
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case TabbedPage tabs: page = tabs.CurrentPage; break;
                    default: page = null; break;
                }
            }
            foreach (var popup in Popups())
                yield return popup;
        }

        /// <summary>
        /// What the platform does as pages come and go: gives them the screen's size, marks them as
        /// rendered (Forms holds alerts back until then), sends Appearing and Disappearing, and hands
        /// on each WebView.
        /// </summary>
        public void Sync()
        {
            if (Application.Current == null)
                return;
            var shown = ShownPages().ToList();
            // Pages get Appearing and Disappearing only when Sync runs, not at the moment the page
            // chain or popup stack changes. An exception from those handlers goes to Error instead
            // of reaching the caller.
            foreach (var gone in appeared.Where(p => !shown.Contains(p)).ToList())
            {
                appeared.Remove(gone);
                Guard(gone.SendDisappearing);
            }
            var screen = new Rectangle(Point.Zero, FormsPlatform.ScreenSize);
            foreach (var page in shown.Where(p => !p.IsPlatformEnabled))
                page.IsPlatformEnabled = true;
            // Each view on a shown page has its renderer, so layouts place it and it gets its size (list rows,
            // which a list makes anew as they scroll by, aside).
            foreach (var view in shown.SelectMany(All).OfType<VisualElement>().Where(v => !v.IsPlatformEnabled && !Ancestors(v).Any(a => a is Cell)))
                view.IsPlatformEnabled = true;
            foreach (var page in shown)
            {
                if (page is FlyoutPage flyout)
                {
                    var controller = (IFlyoutPageController)flyout;
                    controller.FlyoutBounds = new Rectangle(0, 0, screen.Width * 0.8, screen.Height);
                    controller.DetailBounds = screen;
                }
                if (page.Parent is not Page && page.Bounds != screen)
                    page.Layout(screen);
            }
            foreach (var page in shown)
                if (appeared.Add(page))
                    Guard(page.SendAppearing);
            foreach (var root in new Element[] { MainPage }.Concat(Popups()))
                if (root != null)
                    foreach (var webView in All(root).OfType<WebView>())
                        if (webViews.Add(webView))
                            WebViewFound?.Invoke(webView);
        }

        void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Error(e); }
        }

        // ---------------------------------------------------------------- the element tree

        static IEnumerable<Element> LogicalChildren(Element e) => ((IElementController)e).LogicalChildren;

        /// <summary>Every element under root, list rows included, visible or not.</summary>
        IEnumerable<Element> All(Element root)
        {
            yield return root;
            foreach (var child in Children(root, false))
                foreach (var e in All(child))
                    yield return e;
        }

        /// <summary>The children a person sees: list rows as the renderers make them, pages not below pages.</summary>
        IEnumerable<Element> Children(Element e, bool visibleOnly = true)
        {
            switch (e)
            {
                case ListView list:
                    foreach (var cell in Rows(list))
                        yield return cell;
                    if (list.HeaderElement != null)
                        yield return list.HeaderElement;
                    if (list.FooterElement != null)
                        yield return list.FooterElement;
                    yield break;
                case ItemsView items:
                    foreach (var view in ItemViews(items).Values)
                        yield return view;
                    if (items.ItemsSource?.Cast<object>().Any() != true && items.EmptyView is View empty)
                        yield return empty;
                    yield break;
                case Page when e is not ContentPage && visibleOnly:
                    yield break;
            }
            foreach (var child in LogicalChildren(e))
                if (!visibleOnly || child is not VisualElement visual || visual.IsVisible && !InEmptyCell(child))
                    yield return child;
        }

        /// <summary>A grid cell whose column or row is set to nothing wide or high shows nothing.</summary>
        static bool InEmptyCell(Element e)
        {
            if (e.Parent is not Grid grid || e is not BindableObject child)
                return false;
            bool Empty<T>(IList<T> definitions, int start, int span, Func<T, GridLength> size) =>
                start < definitions.Count && Enumerable.Range(start, Math.Max(span, 1)).Where(i => i < definitions.Count)
                    .All(i => size(definitions[i]).IsAbsolute && size(definitions[i]).Value == 0);
            return Empty(grid.ColumnDefinitions, Grid.GetColumn(child), Grid.GetColumnSpan(child), d => d.Width)
                || Empty(grid.RowDefinitions, Grid.GetRow(child), Grid.GetRowSpan(child), d => d.Height);
        }

        static IEnumerable<Cell> Rows(ListView list)
        {
            var rows = list.TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                for (var i = 0; i < rows.Count; i++)
                    yield return rows[i];
                yield break;
            }
            var grouped = (ITemplatedItemsList<Cell>)rows;
            for (var g = 0; g < rows.Count; g++)
            {
                yield return rows[g];
                var group = grouped.GetGroup(g);
                for (var i = 0; i < group.Count; i++)
                    yield return group[i];
            }
        }

        /// <summary>The views that a CollectionView's renderer makes from its template, one for each item.</summary>
        Dictionary<object, View> ItemViews(ItemsView items)
        {
            if (!itemViews.TryGetValue(items, out var made))
                itemViews[items] = made = new Dictionary<object, View>();
            var source = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            var result = new Dictionary<object, View>();
            foreach (var item in source)
            {
                if (item == null || result.ContainsKey(item))
                    continue;
                if (!made.TryGetValue(item, out var view))
                {
                    var template = items.ItemTemplate;
                    if (template is DataTemplateSelector selector)
                        template = selector.SelectTemplate(item, items);
                    view = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
                    view.BindingContext = item;
                    view.Parent = items;
                    made[item] = view;
                }
                result[item] = view;
            }
            itemViews[items] = result;
            return result;
        }

        /// <summary>Visible elements under root in reading order, with their depth.</summary>
        IEnumerable<(Element Element, int Depth)> Visible(Element root, int depth = 0)
        {
            Name(root);
            yield return (root, depth);
            foreach (var child in Children(root))
                foreach (var item in Visible(child, depth + 1))
                    yield return item;
        }

        /// <summary>Learns the x:Name fields of a XAML root (Forms' XAML generator writes one field per name).</summary>
        void Name(Element e)
        {
            for (var type = e.GetType(); type != null && type.Assembly != typeof(Element).Assembly; type = type.BaseType)
            {
                if (!nameFields.TryGetValue(type, out var fields))
                    nameFields[type] = fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                        .Where(f => typeof(Element).IsAssignableFrom(f.FieldType) && f.GetCustomAttributes().Any(a => a.GetType().Name == "GeneratedCodeAttribute"))
                        .ToArray();
                foreach (var field in fields)
                    if (field.GetValue(e) is Element named && !names.ContainsKey(named))
                        names[named] = field.Name;
            }
        }

        IEnumerable<string> Names(Element e)
        {
            if (names.TryGetValue(e, out var name))
                yield return name;
            if (!string.IsNullOrEmpty(e.StyleId) && e.StyleId != name)
                yield return e.StyleId;
            if (!string.IsNullOrEmpty(e.AutomationId))
                yield return e.AutomationId;
        }

        static string Clean(string text) => text == null ? null : Regex.Replace(text, @"\s+", " ").Trim();

        static string Source(ImageSource source) => source switch
        {
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            FontImageSource font => font.Glyph,
            null => null,
            _ => "(image)",
        };

        /// <summary>The texts an element shows (what a finger can aim at).</summary>
        static IEnumerable<string> Texts(Element e)
        {
            switch (e)
            {
                case Label label:
                    yield return label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    break;
                case Button button: yield return button.Text; yield return Source(button.ImageSource); break;
                case ImageButton button: yield return Source(button.Source); break;
                case Image image: yield return Source(image.Source); break;
                case Entry entry: yield return entry.Text; yield return entry.Placeholder; break;
                case Editor editor: yield return editor.Text; yield return editor.Placeholder; break;
                case SearchBar search: yield return search.Text; yield return search.Placeholder; break;
                case Picker picker: yield return picker.SelectedItem == null ? null : picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items.ElementAtOrDefault(picker.SelectedIndex); yield return picker.Title; break;
                case TextCell cell: yield return cell.Text; yield return cell.Detail; break;
                case ToolbarItem item: yield return item.Text; yield return Source(item.IconImageSource); break;
                // A box that takes taps shows its colour (a colour swatch).
                case BoxView box when box.GestureRecognizers.Count > 0: yield return box.Color.ToHex(); break;
            }
        }

        static bool IsUserControl(Element e) => e is ContentView && e.GetType().Assembly != typeof(Element).Assembly;

        /// <summary>One line for an element a person would notice, or null.</summary>
        string Describe(Element e)
        {
            var name = Names(e).FirstOrDefault();
            var tag = e.GetType().Name + (name != null ? "#" + name : "");
            string Quote(string s) => "\"" + Clean(s) + "\"";
            switch (e)
            {
                case Label label:
                    var text = Texts(e).First();
                    return string.IsNullOrWhiteSpace(text) ? null : tag + " " + Quote(text);
                case Button button: return tag + " " + Quote(button.Text ?? Source(button.ImageSource)) + (button.IsEnabled ? "" : " (disabled)");
                case ImageButton button: return tag + " " + Quote(Source(button.Source));
                case Image image: return image.Source == null || image.Source.IsEmpty ? null : tag + " " + Quote(Source(image.Source));
                case Entry entry: return tag + " " + Quote(entry.Text) + (string.IsNullOrEmpty(entry.Placeholder) ? "" : " placeholder " + Quote(entry.Placeholder)) + (entry.IsReadOnly ? " (read-only)" : "");
                case Editor editor: return tag + " " + Quote(editor.Text) + (string.IsNullOrEmpty(editor.Placeholder) ? "" : " placeholder " + Quote(editor.Placeholder));
                case SearchBar search: return tag + " " + Quote(search.Text) + (string.IsNullOrEmpty(search.Placeholder) ? "" : " placeholder " + Quote(search.Placeholder));
                case Picker picker: return tag + " " + Quote(Texts(e).First()) + " of [" + string.Join(" | ", picker.Items.Select(Clean)) + "]";
                case DatePicker date: return tag + " " + Quote(date.Date.ToString("yyyy-MM-dd"));
                case TimePicker time: return tag + " " + Quote(time.Time.ToString(@"hh\:mm"));
                case CheckBox box: return tag + (box.IsChecked ? " [x]" : " [ ]");
                case Switch toggle: return tag + (toggle.IsToggled ? " [on]" : " [off]");
                case ActivityIndicator busy: return busy.IsRunning ? tag + " (busy)" : null;
                case SignaturePadView or ColorPickerView: return tag;
                case BoxView box when box.GestureRecognizers.Count > 0: return tag + " " + Quote(Texts(e).First());
                case TextCell cell: return tag + " " + Quote(cell.Text) + (string.IsNullOrEmpty(cell.Detail) ? "" : " " + Quote(cell.Detail));
                case ListView list: return tag + " (" + list.TemplatedItems.Count + " rows)" + (list.IsRefreshing ? " (refreshing)" : "");
                case ItemsView items: return tag + " (" + (items.ItemsSource?.Cast<object>().Count() ?? 0) + " items)";
                case Xamarin.Forms.GoogleMaps.Map map:
                    return tag + " [" + string.Join(" | ", map.Pins.Select(p => FormattableString.Invariant($"pin {p.Position.Latitude} {p.Position.Longitude}"))) + "]";
                case Microcharts.Forms.ChartView chart:
                    return tag + " [" + string.Join(" | ", chart.Chart?.Entries?.Select(x => Clean($"{x.Label} {x.ValueLabel}")) ?? Enumerable.Empty<string>()) + "]";
            }
            return name != null && IsUserControl(e) ? tag : null;
        }

        static bool IsRow(Element e) => e is Cell || e.Parent is ItemsView && e is View;

        void Render(StringBuilder text, Element root)
        {
            foreach (var (e, depth) in Visible(root))
            {
                if (e == root)
                    continue;
                if (IsRow(e))
                {
                    var parts = Visible(e).Select(x => Describe(x.Element)).Where(d => d != null);
                    text.Append("  - ").AppendLine(string.Join(" | ", parts));
                    continue;
                }
                if (Ancestors(e).Any(IsRow))
                    continue;
                var line = Describe(e);
                if (line != null)
                    text.Append("  ").AppendLine(line);
            }
        }

        static string Title(Page page) => page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + Clean(page.Title) + "\"");

        /// <summary>The screen as text: the page, its toolbar, the menu when open, the popups and alerts.</summary>
        public string Render()
        {
            var text = new StringBuilder();
            var main = MainPage;
            if (main == null)
                return "(no page)\n";
            names.Clear();
            var current = Current(main);
            var flyout = Flyout(main);
            var chain = string.Join(" > ", ShownPages().TakeWhile(p => !Popups().Contains(p)).Where(p => p != flyout?.Flyout).Select(p => p.GetType().Name));
            text.Append("Page: ").Append(Title(current)).Append("   [").Append(chain).AppendLine("]");
            if (flyout != null)
                text.AppendLine("  (menu " + (flyout.IsPresented ? "open" : "closed") + ": tap menu)");
            var toolbar = ToolbarItems(current).ToList();
            if (toolbar.Count > 0)
                text.AppendLine("  Toolbar: " + string.Join(" ", toolbar.Select(t => "[" + Clean(t.Text ?? Source(t.IconImageSource)) + "]")));
            Render(text, current);
            if (flyout != null && flyout.IsPresented)
            {
                text.Append("Menu: ").AppendLine(Title(flyout.Flyout));
                Render(text, flyout.Flyout);
            }
            foreach (var popup in Popups())
            {
                text.Append("Popup: ").AppendLine(Title(popup));
                Render(text, popup);
            }
            foreach (var dialog in Dialogs)
            {
                text.Append(dialog.Kind).Append(": ").Append(Clean(dialog.Title)).AppendLine(string.IsNullOrEmpty(dialog.Message) ? "" : " - " + Clean(dialog.Message));
                text.Append("  ").AppendLine(string.Join(" ", dialog.Buttons.Select(b => "[" + b + "]")));
            }
            return text.ToString();
        }

        static IEnumerable<ToolbarItem> ToolbarItems(Page page)
        {
            for (Element e = page; e is Page p; e = e.Parent)
                foreach (var item in p.ToolbarItems)
                    yield return item;
        }

        // ---------------------------------------------------------------- finding

        static IEnumerable<Element> Ancestors(Element e)
        {
            for (var parent = e.Parent; parent != null; parent = parent.Parent)
                yield return parent;
        }

        /// <summary>The element a person means: by x:Name or shown text; exact, then any case, then a part.</summary>
        Element Find(string key, Func<Element, bool> wanted = null)
        {
            // "CAPTION > TEXT": the element showing TEXT in the nearest holder of the one showing CAPTION.
            var split = key.IndexOf(" > ", StringComparison.Ordinal);
            if (split > 0)
            {
                var near = Find(key.Substring(0, split));
                for (var holder = near?.Parent; holder != null && holder is not Page; holder = holder.Parent)
                    if (Find(key.Substring(split + 3), e => (wanted == null || wanted(e)) && e != near && Ancestors(e).Contains(holder)) is Element inner)
                        return inner;
                return null;
            }
            var candidates = new List<Element>();
            var current = Current(MainPage);
            var flyout = Flyout(MainPage);
            Element scope = Popups().LastOrDefault() ?? (flyout != null && flyout.IsPresented ? flyout.Flyout : (Element)current);
            if (scope == current)
                candidates.AddRange(ToolbarItems(current));
            names.Clear();
            candidates.AddRange(Visible(scope).Select(x => x.Element).Where(x => x != scope));
            if (wanted != null)
                candidates = candidates.Where(wanted).ToList();
            key = Clean(key);
            if (key.Length == 0)
                return candidates.FirstOrDefault();
            IEnumerable<string> Keys(Element e) => Names(e).Concat(Texts(e)).Where(t => !string.IsNullOrEmpty(t)).Select(Clean);
            return candidates.FirstOrDefault(e => Keys(e).Any(k => k == key))
                ?? candidates.FirstOrDefault(e => Keys(e).Any(k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase)))
                ?? candidates.FirstOrDefault(e => Keys(e).Any(k => k.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        /// <summary>The camera of a barcode scanner on the screen sees the image: what it read, or null with no scanner scanning.</summary>
        public string Scan(string path)
        {
            // The picture goes straight to the first scanner found that is scanning, in place of
            // frames from a camera. Only the topmost popup, or the current page if there is no
            // popup, is searched.
            var scanner = All(Popups().LastOrDefault() ?? Current(MainPage)).OfType<ZXing.Net.Mobile.Forms.ZXingScannerView>().FirstOrDefault(s => s.IsScanning);
            return scanner == null ? null : "scanned: " + (scanner.ScanImage(path)?.Text ?? "no barcode found");
        }

        /// <summary>A finger held on the map on the screen (the topmost popup's first) at that position.</summary>
        public string LongPress(double latitude, double longitude)
        {
            var map = Visible(Popups().LastOrDefault() ?? Current(MainPage)).Select(x => x.Element).OfType<Xamarin.Forms.GoogleMaps.Map>().FirstOrDefault()
                ?? throw new InvalidOperationException("no map on the screen");
            // The press is given in latitude and longitude rather than as a point on the screen.
            // So the position is never projected, and it need not lie inside the part of the map
            // in view.
            map.SendMapLongClicked(new Xamarin.Forms.GoogleMaps.Position(latitude, longitude));
            return "long press on " + map.GetType().Name + (Names(map).FirstOrDefault() is string n ? "#" + n : "");
        }

        // ---------------------------------------------------------------- tapping

        static bool Touchable(Element e) =>
            e is not VisualElement visual || visual.IsEnabled && !visual.InputTransparent && !Ancestors(e).OfType<Layout>().Any(l => l.InputTransparent && l.CascadeInputTransparent);

        /// <summary>Does what a finger does on e, if e takes taps; returns what was done or null.</summary>
        string Press(Element e)
        {
            if (!Touchable(e))
                return null;
            switch (e)
            {
                // Pressed, Released and Clicked are raised one right after another, with no time
                // held down between them as a real finger would have.
                case Button button:
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    button.SendClicked();
                    return "clicked";
                case ImageButton button:
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    return "clicked";
                case CheckBox box:
                    box.IsChecked = !box.IsChecked;
                    return box.IsChecked ? "checked" : "unchecked";
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return toggle.IsToggled ? "switched on" : "switched off";
                case RadioButton radio:
                    radio.IsChecked = true;
                    return "selected";
                case ToolbarItem item:
                    ((IMenuItemController)item).Activate();
                    return "activated";
                case Cell cell when cell.Parent is ListView list:
                    var index = list.TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext);
                    var place = list.IsGroupingEnabled ? list.TemplatedItems.GetGroupAndIndexOfItem(cell.BindingContext) : Tuple.Create(index, -1);
                    if (list.IsGroupingEnabled)
                        list.NotifyRowTapped(place.Item1, place.Item2, cell);
                    else
                        list.NotifyRowTapped(index, cell);
                    return "row tapped";
                case View view when view.Parent is SelectableItemsView items && items.SelectionMode != SelectionMode.None:
                    if (items.SelectionMode == SelectionMode.Single)
                        items.SelectedItem = view.BindingContext;
                    else if (items.SelectedItems.Contains(view.BindingContext))
                        items.SelectedItems.Remove(view.BindingContext);
                    else
                        items.SelectedItems.Add(view.BindingContext);
                    return "item selected";
            }
            if (e is View v)
            {
                if (TouchEffect.GetCommand(v) is ICommand command)
                {
                    var parameter = TouchEffect.GetCommandParameter(v);
                    if (command.CanExecute(parameter))
                        command.Execute(parameter);
                    return "touched";
                }
                var tap = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped(v);
                    return "tapped";
                }
            }
            if (e is Label label && label.FormattedText != null)
                foreach (var span in label.FormattedText.Spans)
                    if (span.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer spanTap)
                    {
                        spanTap.SendTapped(label);
                        return "tapped";
                    }
            return null;
        }

        public string Tap(string key)
        {
            if (Dialogs.Count > 0)
            {
                var dialog = Dialogs[^1];
                var button = dialog.Buttons.FirstOrDefault(b => string.Equals(Clean(b), Clean(key), StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException($"the {dialog.Kind.ToLower()} \"{dialog.Title}\" is open; its buttons are: " + string.Join(", ", dialog.Buttons));
                Dialogs.Remove(dialog);
                dialog.Answer(button);
                return $"answered \"{button}\"";
            }
            var target = Find(key);
            var flyout = Flyout(MainPage);
            // "menu" toggles the side menu unless an element is named or shows exactly that.
            if (flyout != null && Popups().Count == 0 && string.Equals(key, "menu", StringComparison.OrdinalIgnoreCase)
                && Find(key, e => Names(e).Concat(Texts(e)).Any(t => string.Equals(Clean(t ?? ""), key, StringComparison.OrdinalIgnoreCase))) == null)
            {
                flyout.IsPresented = !flyout.IsPresented;
                return flyout.IsPresented ? "menu opened" : "menu closed";
            }
            if (target == null)
                throw new InvalidOperationException($"nothing on the screen shows \"{key}\"");
            // The finger lands on the element; the element itself, then what it holds, then what
            // holds it takes the tap.
            var under = All(target).Skip(1).Where(x => x is not Cell && !(x.Parent is ItemsView)).Where(x => x is not VisualElement ve || ve.IsVisible);
            // Android picks the view under the finger by its position on the screen. Here the tap
            // is offered in tree order instead: first to the target, then to each visible element
            // it holds, then to its holders up to the page. The first element that takes it wins.
            // A row of a list is never tried from inside, as something the target holds.
            foreach (var e in new[] { target }.Concat(under).Concat(Ancestors(target).TakeWhile(a => a is not Page)))
            {
                var done = Press(e);
                if (done != null)
                    return $"{done}: {e.GetType().Name}" + (e == target ? "" : $" (holding {target.GetType().Name} \"{Clean(Texts(target).FirstOrDefault() ?? Names(target).FirstOrDefault())}\")");
            }
            throw new InvalidOperationException($"{target.GetType().Name} \"{key}\" takes no tap");
        }

        // ---------------------------------------------------------------- typing

        static bool IsInput(Element e) => e is InputView || e is Picker || e is DatePicker || e is TimePicker || e is CheckBox || e is Switch || e is Slider || e is Stepper
            || e is SignaturePadView || e is ColorPickerView;

        static void Focus(VisualElement e, bool focused) =>
            ((IVisualElementController)e).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        public string Type(string key, string value)
        {
            var target = Find(key, IsInput) ?? Find(key) ?? throw new InvalidOperationException($"nothing on the screen is named or shows \"{key}\"");
            // A name or caption leads to the nearest input that it holds, or that stands with it.
            // An input a finger cannot reach (input-transparent) is not typed into; a hidden date or
            // time picker beside it is the dialog that the platform opens when the app focuses it.
            var input = IsInput(target) && Touchable(target) ? target : null;
            for (var holder = target; input == null && holder != null && holder is not Page; holder = holder.Parent)
            {
                var shown = Visible(holder).Select(x => x.Element).ToList();
                var inputs = shown.Where(IsInput).Where(Touchable)
                    .Concat(shown.SelectMany(LogicalChildren).Where(x => x is DatePicker or TimePicker && !((VisualElement)x).IsVisible)).ToList();
                input = inputs.SkipWhile(x => x != target && !Ancestors(x).Contains(target)).FirstOrDefault() ?? inputs.FirstOrDefault();
                // In a grid, the input on the caption's row stands with it.
                if (holder is Grid grid) input = inputs.FirstOrDefault(x => RowIn(grid, x) == RowIn(grid, target)) ?? input;
            }
            if (input == null)
                throw new InvalidOperationException($"no input at \"{key}\"");
            var view = (VisualElement)input;
            // Focus is set through the renderer key, so Focused and Unfocused fire around the
            // change. No keyboard or picker dialog opens.
            Focus(view, true);
            switch (input)
            {
                case Entry entry:
                    // The whole text is set in one step, so TextChanged fires once, not once per
                    // key as it would with an Android keyboard. Completed is raised right away,
                    // where a device raises it only when the user presses the keyboard's action
                    // key.
                    entry.Text = value;
                    entry.SendCompleted();
                    break;
                case Editor editor:
                    editor.Text = value;
                    break;
                case SearchBar search:
                    search.Text = value;
                    // SearchButtonPressed is raised as soon as the text is set. On a device it
                    // comes only when the user presses the search key.
                    search.OnSearchButtonPressed();
                    break;
                case InputView other:
                    other.SetValue(InputView.TextProperty, value);
                    break;
                case Picker picker:
                    // A device shows a list to choose from. Here the item is picked by its text,
                    // with case and runs of white space ignored, and a text that matches no item
                    // throws.
                    var index = picker.Items.Select(Clean).ToList().FindIndex(i => string.Equals(i, Clean(value), StringComparison.OrdinalIgnoreCase));
                    if (index < 0)
                        throw new InvalidOperationException($"\"{value}\" is not one of: " + string.Join(", ", picker.Items));
                    picker.SelectedIndex = index;
                    break;
                // No date or time dialog opens as it would on Android. The text is parsed in the
                // current culture and set directly, and a text that does not parse throws
                // FormatException.
                case DatePicker date: date.Date = DateTime.Parse(value); break;
                case TimePicker time: time.Time = TimeSpan.Parse(value); break;
                case CheckBox box: box.IsChecked = IsOn(value); break;
                case Switch toggle: toggle.IsToggled = IsOn(value); break;
                case Slider slider: slider.Value = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                case Stepper stepper: stepper.Value = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                // A finger writes the text on the pad: one line through a point for each letter.
                case SignaturePadView pad: pad.AddStroke(value.Select((c, i) => new Point(10 + 12 * i, 10 + c % 20))); break;
                case ColorPickerView colour: colour.PickColor(Color.FromHex(value)); break;
            }
            Focus(view, false);
            if (input is Editor done)
                done.SendCompleted();
            return $"entered into {input.GetType().Name}" + (Names(input).FirstOrDefault() is string n ? "#" + n : "");
        }

        static int RowIn(Grid grid, Element e)
        {
            while (e != null && e.Parent != grid)
                e = e.Parent;
            return e == null ? -1 : Grid.GetRow(e);
        }

        /// <summary>A finger pulls the list (or refresh view) down: it refreshes.</summary>
        public string Pull(string key)
        {
            var target = Find(key, e => e is ListView { IsPullToRefreshEnabled: true } || e is RefreshView)
                ?? throw new InvalidOperationException("no list to pull" + (key.Length > 0 ? $" at \"{key}\"" : ""));
            if (target is ListView list)
                list.BeginRefresh();
            else
                ((RefreshView)target).IsRefreshing = true;
            return "pulled " + target.GetType().Name;
        }

        static bool IsOn(string value) => value.Trim().ToLowerInvariant() is "on" or "true" or "yes" or "1" or "x";

        /// <summary>Android's back on an open dialog: it is dismissed.</summary>
        public bool DismissDialog()
        {
            if (Dialogs.Count == 0)
                return false;
            var dialog = Dialogs[^1];
            Dialogs.Remove(dialog);
            dialog.Dismiss();
            return true;
        }
    }
}
