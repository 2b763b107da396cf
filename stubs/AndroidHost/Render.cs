// Renders the top page as the numbered text the host's `show` prints (see DESIGN.md): header, toolbar items,
// each visible element indented by depth, list and collection items with their realized cells, then the tabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using AutoSuggestBox = dotMorten.Xamarin.Forms.AutoSuggestBox;

namespace SELLEZO.AndroidHost
{
    /// <summary>One numbered line of the screen.</summary>
    public sealed class ScreenItem
    {
        public int Number { get; internal set; }
        public int Depth { get; internal set; }
        /// <summary>What it is: Label, Button, Entry, Item, Tab, ToolbarItem...</summary>
        public string Kind { get; internal set; }
        /// <summary>The text <c>tap TEXT</c> matches (null for lines without text of their own).</summary>
        public string Text { get; internal set; }
        /// <summary>The line as shown, without number and indent.</summary>
        public string Line { get; internal set; }
        /// <summary>The element (or ToolbarItem, Span, tab Page, Cell) the line stands for.</summary>
        public object Target { get; internal set; }
        internal object Owner;
        internal Screen.Row Row;
        public override string ToString() => $"{Number,3} {new string(' ', 2 * Depth)}{Line}";
    }

    public sealed partial class Screen
    {
        internal sealed class Row
        {
            public object Owner, Item;
            public int Group, Index;
            public Cell Cell;
        }

        sealed class Node
        {
            public ScreenItem Item;
            public bool Flat;
            public readonly List<Node> Children = new List<Node>();
            public bool HasOutput => Item != null || Children.Any(c => c.HasOutput);
        }

        const int MaxRows = 100;
        readonly Dictionary<Element, Row> rows = new Dictionary<Element, Row>();
        readonly ConditionalWeakTable<object, Dictionary<object, View>> realized = new ConditionalWeakTable<object, Dictionary<object, View>>();

        string Render()
        {
            var items = Render(true);
            var text = new StringBuilder();
            var chain = PageChain();
            var top = chain.LastOrDefault();
            if (top == null) text.Append("== (no page)");
            else
            {
                text.Append("== ").Append(top.GetType().Name);
                if (!string.IsNullOrEmpty(top.Title)) text.Append(" \"").Append(top.Title).Append('"');
                if (top is Rg.Plugins.Popup.Pages.PopupPage) text.Append(" (popup)");
                else if (chain.Count > 1) text.Append(" in ").Append(string.Join(" > ", chain.Take(chain.Count - 1).Select(p => p.GetType().Name)));
                if (top.IsBusy) text.Append(" (busy)");
            }
            text.AppendLine();
            foreach (var item in items) text.AppendLine(item.ToString());
            lock (dialogs)
                foreach (var dialog in dialogs) text.AppendLine("    " + dialog);
            return text.ToString();
        }

        /// <summary>Builds the numbered lines of the top page; with <paramref name="keep"/> they become Items.</summary>
        List<ScreenItem> Render(bool keep)
        {
            EnablePages();
            if (keep) rows.Clear();
            var chain = PageChain();
            var root = new Node();
            if (chain.Count > 0)
            {
                foreach (var t in chain.SelectMany(p => p.ToolbarItems).Distinct())
                    Add(root, "ToolbarItem", t.Text, Quote(t.Text ?? Source(t.IconImageSource)) + (t.Order == ToolbarItemOrder.Secondary ? " (menu)" : ""), t);
                var top = chain[chain.Count - 1];
                var content = new Node { Flat = true };
                root.Children.Add(content);
                foreach (var child in Children(top)) Walk(child, content);
                foreach (var multi in chain.OfType<MultiPage<Page>>())
                    foreach (var tab in multi.Children)
                    {
                        var tabItem = Add(root, "Tab", tab.Title, Quote(tab.Title ?? Source(tab.IconImageSource)) + (tab == multi.CurrentPage ? " *" : ""), tab);
                        tabItem.Item.Owner = multi;
                    }
            }
            var items = new List<ScreenItem>();
            Flatten(root, 0, 1, items);
            for (int i = 0; i < items.Count; i++) items[i].Number = i + 1;
            if (keep) Items = items;
            return items;
        }

        // A container without a line of its own indents its children when it has siblings (it is a group among them).
        static void Flatten(Node node, int depth, int siblings, List<ScreenItem> output)
        {
            var shown = node.Children.Where(c => c.HasOutput).ToList();
            if (node.Item != null)
            {
                node.Item.Depth = depth;
                output.Add(node.Item);
                depth++;
            }
            else if (!node.Flat && siblings >= 2 && shown.Count >= 2) depth++;
            foreach (var child in shown) Flatten(child, depth, shown.Count, output);
        }

        static Node Add(Node parent, string kind, string text, string shown, object target)
        {
            var node = new Node { Item = new ScreenItem { Kind = kind, Text = text, Line = kind + (string.IsNullOrEmpty(shown) ? "" : " " + shown), Target = target } };
            parent.Children.Add(node);
            return node;
        }

        void Walk(Element element, Node parent)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0)) return;
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    var node = Add(parent, "Label", text, Quote(text), label);
                    foreach (var span in label.FormattedText?.Spans ?? Enumerable.Empty<Span>())
                        if (span.GestureRecognizers.Count > 0)
                            Add(node, "Span", span.Text, Quote(span.Text), span).Item.Owner = label;
                    return;
                case Button button:
                    Add(parent, "Button", button.Text, "[" + (button.Text ?? Source(button.ImageSource)) + "]", button);
                    return;
                case Xamarin.Forms.ImageButton imageButton:
                    var name = imageButton.AutomationId ?? Source(imageButton.Source);
                    Add(parent, "ImageButton", name, "[" + name + "]", imageButton);
                    return;
                case Entry entry:
                    Add(parent, "Entry", TextOrPlaceholder(entry.Text, entry.Placeholder), Field(entry.Text, entry.Placeholder, entry.IsPassword), entry);
                    return;
                case Editor editor:
                    Add(parent, "Editor", TextOrPlaceholder(editor.Text, editor.Placeholder), Field(editor.Text, editor.Placeholder, false), editor);
                    return;
                case SearchBar search:
                    Add(parent, "SearchBar", TextOrPlaceholder(search.Text, search.Placeholder), Field(search.Text, search.Placeholder, false), search);
                    return;
                case AutoSuggestBox box:
                    var boxNode = Add(parent, "AutoSuggestBox", TextOrPlaceholder(box.Text, box.PlaceholderText), Field(box.Text, box.PlaceholderText, false), box);
                    if (box.IsSuggestionListOpen && box.ItemsSource != null)
                        foreach (var suggestion in box.ItemsSource)
                        {
                            var shown = box.GetSuggestionDisplayText(suggestion);
                            var s = Add(boxNode, "Suggestion", shown, Quote(shown), shown).Item;
                            s.Owner = box;
                            s.Row = new Row { Owner = box, Item = suggestion };
                        }
                    return;
                case Xamarin.Forms.GoogleMaps.Map map:
                    // No map is drawn; its pins are listed to be tapped as a finger taps a marker.
                    var mapNode = Add(parent, "Map", null, "(" + map.Pins.Count + " pins)", map);
                    foreach (var pin in map.Pins)
                    {
                        // A marker without a title reads as what the app tagged it with, else its position.
                        var marker = !string.IsNullOrEmpty(pin.Label) ? pin.Label : !string.IsNullOrEmpty(pin.Address) ? pin.Address
                            : pin.Tag?.ToString() ?? pin.Position.Latitude + "," + pin.Position.Longitude;
                        Add(mapNode, "Pin", marker, Quote(marker), pin).Item.Owner = map;
                    }
                    return;
                case Switch toggle:
                    Add(parent, "Switch", null, toggle.IsToggled ? "on" : "off", toggle);
                    return;
                case CheckBox check:
                    Add(parent, "CheckBox", null, check.IsChecked ? "[x]" : "[ ]", check);
                    return;
                case RadioButton radio:
                    var content = radio.Content as string ?? (radio.Content as Label)?.Text;
                    Add(parent, "RadioButton", content, (radio.IsChecked ? "(*) " : "( ) ") + Quote(content), radio);
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null;
                    Add(parent, "Picker", selected ?? picker.Title, selected != null ? Quote(selected) : "(" + picker.Title + ")", picker);
                    return;
                case DatePicker date:
                    var day = date.Date.ToString(string.IsNullOrEmpty(date.Format) ? "d" : date.Format);
                    Add(parent, "DatePicker", day, Quote(day), date);
                    return;
                case TimePicker time:
                    // The time is shown as TimeSpan.ToString(), for example 14:30:00, and the
                    // picker's Format is ignored, whereas a Forms TimePicker on a phone shows its
                    // time formatted by Format.
                    Add(parent, "TimePicker", time.Time.ToString(), Quote(time.Time.ToString()), time);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning) Add(parent, "ActivityIndicator", null, "(running)", busy);
                    return;
                case WebView web:
                    var url = (web.Source as UrlWebViewSource)?.Url ?? (web.Source is HtmlWebViewSource ? "(html)" : null);
                    Add(parent, "WebView", url, url, web);
                    return;
                case ZXingScannerView scanner:
                    Add(parent, "Scanner", null, scanner.IsScanning && scanner.IsAnalyzing ? "(scanning)" : "(paused)", scanner);
                    return;
                case ListView list:
                    WalkListView(list, parent);
                    return;
                case ItemsView itemsView:
                    WalkItems(itemsView, itemsView.ItemsSource, itemsView.ItemTemplate, (itemsView as GroupableItemsView)?.IsGrouped == true,
                        (itemsView as GroupableItemsView)?.GroupHeaderTemplate, parent);
                    return;
                case Image image:
                    if (image is View v && (v.GestureRecognizers.Count > 0 || CommandOf(image) != null))
                    {
                        var source = image.AutomationId ?? Source(image.Source);
                        Add(parent, "Image", source, "[" + source + "]", image);
                    }
                    return;
            }
            // A checkable view of the app's own (its radio button): a bool IsChecked and a Text, drawn natively.
            if (element is View checkable && !(element is Layout) && checkable.GetType().GetProperty("IsChecked")?.PropertyType == typeof(bool))
            {
                var label = checkable.GetType().GetProperty("Text")?.GetValue(checkable) as string;
                var isChecked = (bool)checkable.GetType().GetProperty("IsChecked").GetValue(checkable);
                Add(parent, KindOf(checkable), label, (isChecked ? "(*) " : "( ) ") + Quote(label), checkable);
                return;
            }
            // A view with items of its own (card and carousel views of other libraries).
            if (element is View other && !(element is Layout))
            {
                var itemsSource = other.GetType().GetProperty("ItemsSource")?.GetValue(other) as IEnumerable;
                var template = other.GetType().GetProperty("ItemTemplate")?.GetValue(other) as DataTemplate;
                if (itemsSource != null && template != null)
                {
                    WalkItems(other, itemsSource, template, false, null, parent);
                    return;
                }
            }
            var container = new Node();
            parent.Children.Add(container);
            foreach (var child in Children(element)) Walk(child, container);
            // Something tappable with nothing to read inside (an icon, a card of images) still gets a line.
            if (!container.HasOutput && element is View tappable && tappable.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                Add(container, KindOf(element), tappable.AutomationId, "(tappable)" + (tappable.AutomationId == null ? "" : " " + Quote(tappable.AutomationId)), element);
        }

        static IEnumerable<Element> Children(Element element)
        {
            var all = ((IElementController)element).LogicalChildren.ToList();
            var children = all.AsEnumerable();
            // A grid draws its children in order: one that a later child covers is hidden.
            if (element is Grid)
                children = all.Where((c, i) => !all.Skip(i + 1).Any(later => Covers(later, c))).OrderBy(c => c is BindableObject b ? Grid.GetRow(b) : 0).ThenBy(c => c is BindableObject b ? Grid.GetColumn(b) : 0);
            return children.ToList();
        }

        /// <summary>
        /// Whether <paramref name="over"/>, a later child of the same grid, hides <paramref name="under"/> as on a phone:
        /// visible, opaque and filling cells that hold all of it.
        /// </summary>
        static bool Covers(Element over, Element under) =>
            over is View v && under is BindableObject u && v.IsVisible && v.Opacity >= 1 && v.BackgroundColor.A >= 1
            && v.HorizontalOptions.Alignment == LayoutAlignment.Fill && v.VerticalOptions.Alignment == LayoutAlignment.Fill
            && Grid.GetRow(v) <= Grid.GetRow(u) && Grid.GetRow(v) + Grid.GetRowSpan(v) >= Grid.GetRow(u) + Grid.GetRowSpan(u)
            && Grid.GetColumn(v) <= Grid.GetColumn(u) && Grid.GetColumn(v) + Grid.GetColumnSpan(v) >= Grid.GetColumn(u) + Grid.GetColumnSpan(u);

        void WalkListView(ListView list, Node parent)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var proxy = templated.ListProxy;
            var node = Add(parent, "ListView", null, null, list);
            WalkHeader(list.Header, list.HeaderTemplate, list, node);
            int shown = 0;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < proxy.Count && shown < MaxRows; g++)
                {
                    var group = templated.GetGroup(g);
                    var header = group.HeaderContent;
                    var groupNode = header is TextCell headerCell ? Add(node, "Group", headerCell.Text, Quote(headerCell.Text), header) : node;
                    if (header is ViewCell headerView) Walk(headerView.View, groupNode);
                    var cells = (IReadOnlyList<Cell>)group;
                    for (int i = 0; i < cells.Count && shown < MaxRows; i++, shown++)
                        WalkCell(cells[i], new Row { Owner = list, Group = g, Index = i, Cell = cells[i], Item = cells[i].BindingContext }, list.SelectedItem, groupNode);
                }
            }
            else
            {
                var cells = (IReadOnlyList<Cell>)templated;
                for (int i = 0; i < cells.Count && shown < MaxRows; i++, shown++)
                    WalkCell(cells[i], new Row { Owner = list, Index = i, Cell = cells[i], Item = cells[i].BindingContext }, list.SelectedItem, node);
            }
            node.Item.Line = $"ListView ({proxy.Count} {(list.IsGroupingEnabled ? "groups" : "items")})";
            if (shown >= MaxRows) Add(node, "More", null, "...", null);
            WalkHeader(list.Footer, list.FooterTemplate, list, node);
        }

        void WalkCell(Cell cell, Row row, object selected, Node parent)
        {
            rows[cell] = row;
            string mark = row.Item != null && Equals(row.Item, selected) ? " *" : "";
            switch (cell)
            {
                case TextCell text:
                    var shown = string.IsNullOrEmpty(text.Detail) ? Quote(text.Text) : Quote(text.Text) + " " + Quote(text.Detail);
                    Add(parent, "Cell", text.Text, shown + mark, cell).Item.Row = row;
                    return;
                case SwitchCell toggle:
                    Add(parent, "SwitchCell", toggle.Text, Quote(toggle.Text) + (toggle.On ? " on" : " off"), cell).Item.Row = row;
                    return;
                case EntryCell entry:
                    Add(parent, "EntryCell", TextOrPlaceholder(entry.Text, entry.Placeholder), Quote(entry.Label) + " " + Field(entry.Text, entry.Placeholder, false), cell).Item.Row = row;
                    return;
                case ViewCell view:
                    var node = Add(parent, "Item", null, "#" + (row.Index + 1) + mark, cell);
                    node.Item.Row = row;
                    if (view.View != null) Walk(view.View, node);
                    return;
            }
        }

        void WalkHeader(object header, DataTemplate template, Element owner, Node parent)
        {
            if (header == null) return;
            if (header is View view) Walk(view, parent);
            else if (template != null && Realize(owner, template, header) is View made) Walk(made, parent);
            else Add(parent, "Label", header.ToString(), Quote(header.ToString()), null);
        }

        void WalkItems(View owner, IEnumerable source, DataTemplate template, bool grouped, DataTemplate groupTemplate, Node parent)
        {
            var items = source?.Cast<object>().ToList() ?? new List<object>();
            var node = Add(parent, owner.GetType().Name, null, $"({items.Count} {(grouped ? "groups" : "items")})", owner);
            if (owner is StructuredItemsView structured) WalkHeader(structured.Header, structured.HeaderTemplate, owner, node);
            if (items.Count == 0 && owner is ItemsView itemsView && itemsView.EmptyView != null)
                WalkHeader(itemsView.EmptyView, itemsView.EmptyViewTemplate, owner, node);
            int shown = 0;
            for (int g = 0; g < (grouped ? items.Count : 1) && shown < MaxRows; g++)
            {
                var groupNode = node;
                var members = grouped ? (items[g] as IEnumerable)?.Cast<object>().ToList() ?? new List<object>() : items;
                if (grouped)
                {
                    groupNode = Add(node, "Group", null, null, null);
                    if (groupTemplate != null && Realize(owner, groupTemplate, items[g]) is View header) Walk(header, groupNode);
                }
                for (int i = 0; i < members.Count && shown < MaxRows; i++, shown++)
                {
                    var item = members[i];
                    var row = new Row { Owner = owner, Group = g, Index = i, Item = item };
                    var view = Realize(owner, template, item);
                    var itemNode = Add(groupNode, "Item", null, "#" + (i + 1) + (IsSelected(owner, item) ? " *" : ""), view);
                    itemNode.Item.Row = row;
                    if (view == null) continue;
                    rows[view] = row;
                    Walk(view, itemNode);
                }
            }
            if (shown >= MaxRows) Add(node, "More", null, "...", null);
            if (owner is StructuredItemsView footed) WalkHeader(footed.Footer, footed.FooterTemplate, owner, node);
        }

        static bool IsSelected(View owner, object item) => owner is SelectableItemsView s && item != null
            && (Equals(s.SelectedItem, item) || (s.SelectedItems?.Contains(item) ?? false));

        /// <summary>The item's view from its template (made once per item and kept), with the item as BindingContext.</summary>
        View Realize(object owner, DataTemplate template, object item)
        {
            if (item == null) return null;
            var cache = realized.GetOrCreateValue(owner);
            // Each item's view is made once and kept for as long as its owner lives, so scrolling
            // never rebinds it, unlike a CollectionView on Android, whose RecyclerView reuses a
            // few views for rows as they scroll.
            if (cache.TryGetValue(item, out var view)) return view;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, owner as BindableObject);
            var content = template?.CreateContent();
            view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item.ToString() };
            if (owner is Element parent) view.Parent = parent;
            view.BindingContext = item;
            cache[item] = view;
            return view;
        }

        internal static object CommandOf(Element element) =>
            element.GetType().GetProperty("Command", BindingFlags.Public | BindingFlags.Instance)?.GetValue(element) as System.Windows.Input.ICommand;

        internal static string KindOf(Element element) => element.GetType().Name;

        static string LabelText(Label label)
        {
            var text = label.Text ?? (label.FormattedText == null ? null : string.Concat(label.FormattedText.Spans.Select(s => s.Text)));
            if (text != null && label.TextType == TextType.Html) text = Regex.Replace(text, "<[^>]+>", "");
            return text;
        }

        static string TextOrPlaceholder(string text, string placeholder) => string.IsNullOrEmpty(text) ? placeholder : text;

        static string Field(string text, string placeholder, bool password) =>
            !string.IsNullOrEmpty(text) ? Quote(password ? new string('*', text.Length) : text)
            : "\"\"" + (string.IsNullOrEmpty(placeholder) ? "" : " (" + placeholder + ")");

        static string Quote(string text) => text == null ? "" : "\"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";

        static string Source(ImageSource source) => source switch
        {
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            FontImageSource font => font.Glyph,
            null => "",
            _ => source.GetType().Name,
        };
    }
}
