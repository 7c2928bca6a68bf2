// Stand-in for the phone's display and touch screen: reads the page on top (a Shell's current
// page, a navigation page's top, the top modal) as text lines and numbers what can be touched:
// buttons, switches, pickers, toolbar and flyout items, tappable views (tap), entries (type), list items
// (select) and pull-to-refresh views (refresh). List items are drawn from the list's ItemsSource
// through its templates, as the list's renderer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;

namespace PhoneDevice
{
    internal sealed class Target
    {
        public string Text;
        public Element Element;
        public Action Act;
    }

    internal sealed class Screen
    {
        private static readonly Regex Touchable = new Regex(@"^\s*(button|switch|checkbox|tap|entry|toolbar|flyout) \d+: ");
        public readonly List<string> Lines = new List<string>();
        public readonly List<Target> Taps = new List<Target>();
        public readonly List<Target> Entries = new List<Target>();
        public readonly List<Target> Items = new List<Target>();
        public readonly List<Target> Refreshers = new List<Target>();
        public Page Page;

        public override string ToString() => string.Join(Environment.NewLine, Lines);

        /// <summary>Reads the screen; call on the main thread.</summary>
        public static Screen Read(Page top)
        {
            var screen = new Screen();
            var shell = top as Shell;
            var page = screen.Page = Shown(top);
            if (page == null)
            {
                screen.Lines.Add("(blank: no page shown yet)");
                return screen;
            }
            screen.Lines.Add("== " + (page.Title ?? string.Empty) + " ==");
            if (shell != null && Shell.GetTitleView(page) is View titleView)
                screen.Walk(titleView, 1);
            foreach (var item in page.ToolbarItems)
                screen.Tap("toolbar", item.Text, item, () => ((IMenuItemController)item).Activate(), 1, item.IsEnabled);
            foreach (var child in page is ContentPage content ? new Element[] { content.Content } : Children(page))
                screen.Walk(child, 1);
            if (shell != null && shell.FlyoutIsPresented)
                screen.Flyout(shell);
            return screen;
        }

        /// <summary>The page actually shown for a container page.</summary>
        public static Page Shown(Page page)
        {
            switch (page)
            {
                case Shell shell:
                    return shell.CurrentPage == null ? null : Shown(shell.CurrentPage);
                case NavigationPage navigation:
                    return navigation.CurrentPage == null ? navigation : Shown(navigation.CurrentPage);
                default:
                    return page;
            }
        }

        private void Flyout(Shell shell)
        {
            var controller = (IShellController)shell;
            Lines.Add("-- flyout --");
            Walk(controller.FlyoutHeader, 1);
            foreach (var group in controller.GenerateFlyoutGrouping())
            {
                foreach (var element in group)
                {
                    var text = element is BaseShellItem item ? item.Title : (element as MenuItem)?.Text;
                    var current = element == shell.CurrentItem || element == shell.CurrentItem?.CurrentItem;
                    Tap("flyout", text, element, () => controller.OnFlyoutItemSelected(element), 1, true, current ? " *" : string.Empty);
                }
            }
            Walk(controller.FlyoutFooter, 1);
        }

        private void Add(int depth, string line) => Lines.Add(new string(' ', depth * 2) + line);

        private void Tap(string kind, string text, Element element, Action act, int depth, bool enabled, string note = "")
        {
            Taps.Add(new Target { Text = text, Element = element, Act = act });
            Add(depth, kind + " " + Taps.Count + ": " + text + note + (enabled ? string.Empty : " (disabled)"));
        }

        private void Walk(Element element, int depth)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                return;
            var children = true;
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap)
            {
                Tap("tap", Texts(view), view, () => tap.SendTapped(view), depth, view.IsEnabled);
                if (element is Label || element is Image)
                    return;
            }
            switch (element)
            {
                case Label label:
                    if (LabelText(label).Length > 0)
                        Add(depth, LabelText(label));
                    break;
                // Entry is the only input view that gets an entry number here, so an Editor is not
                // listed as a field and cannot be typed into, while on a device an Editor takes
                // text as an Entry does.
                case Entry entry:
                    Field("entry", entry, entry.Placeholder, entry.Text, entry.IsPassword, depth);
                    break;
                case Button button:
                    Tap("button", button.Text, button, () => Press((IButtonController)button), depth, button.IsEnabled);
                    break;
                case Switch toggle:
                    Tap("switch", toggle.IsToggled ? "on" : "off", toggle, () => toggle.IsToggled = !toggle.IsToggled, depth, toggle.IsEnabled);
                    break;
                case CheckBox check:
                    Tap("checkbox", check.IsChecked ? "on" : "off", check, () => check.IsChecked = !check.IsChecked, depth, check.IsEnabled);
                    break;
                case Image image:
                    Add(depth, "image: " + Describe(image.Source));
                    break;
                case BoxView box:
                    if (box.Color != Color.Default)
                        Add(depth, "box: " + box.Color.ToHex());
                    break;
                case DatePicker date:
                    // A date picker is only printed here and gets no tap number, so nothing can
                    // open it, whereas tapping one on a device opens a date chooser.
                    Add(depth, "date: " + date.Date.ToString(date.Format ?? "d"));
                    break;
                case Picker picker:
                    // Tapped, a picker opens its list as a dialog, as Android's does; the answer selects.
                    Tap("picker", (picker.Title ?? string.Empty) + ": " + (picker.SelectedItem != null ? picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items[picker.SelectedIndex] : "-"), picker, () =>
                    {
                        var dialog = new Phone.Dialog { Title = picker.Title };
                        dialog.Buttons.AddRange(picker.Items);
                        dialog.Answer = i => Device.BeginInvokeOnMainThread(() => picker.SelectedIndex = i);
                        Phone.PhoneState.Show(dialog);
                    }, depth, picker.IsEnabled);
                    break;
                case RefreshView refresh:
                    Refreshers.Add(new Target { Element = refresh, Act = () => { if (refresh.IsEnabled && !refresh.IsRefreshing) refresh.IsRefreshing = true; } });
                    if (refresh.IsRefreshing)
                        Add(depth, "(refreshing)");
                    break;
                case ListView list:
                    if (list.IsPullToRefreshEnabled)
                        Refreshers.Add(new Target { Element = list, Act = () => { if (!list.IsRefreshing) list.BeginRefresh(); } });
                    if (list.IsRefreshing)
                        Add(depth, "(refreshing)");
                    List(list, list.ItemsSource, list.IsGroupingEnabled, list.ItemTemplate, list.GroupHeaderTemplate, list.GroupDisplayBinding, null, null, depth);
                    children = false;
                    break;
                case ItemsView items:
                    WalkHeader((items as StructuredItemsView)?.Header, (items as StructuredItemsView)?.HeaderTemplate, items, depth);
                    List(items, items.ItemsSource, (items as GroupableItemsView)?.IsGrouped == true, items.ItemTemplate,
                        (items as GroupableItemsView)?.GroupHeaderTemplate, null, items.EmptyView, items.EmptyViewTemplate, depth);
                    WalkHeader((items as StructuredItemsView)?.Footer, (items as StructuredItemsView)?.FooterTemplate, items, depth);
                    children = false;
                    break;
            }
            if (!children)
                return;
            foreach (var child in Children(element))
                Walk(child, depth);
        }

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ScrollView scroll: return new[] { scroll.Content };
                case ContentView content when content.ControlTemplate == null: return new[] { content.Content };
                default: return ((IElementController)element).LogicalChildren.ToList();
            }
        }

        private void Field(string kind, InputView input, string placeholder, string text, bool password, int depth)
        {
            Entries.Add(new Target { Text = placeholder, Element = input });
            var shown = password && !string.IsNullOrEmpty(text) ? new string('*', text.Length) : text ?? string.Empty;
            Add(depth, kind + " " + Entries.Count + " [" + placeholder + "]: " + shown + (input.IsEnabled && !input.IsReadOnly ? string.Empty : " (read-only)"));
        }

        private static void Press(IButtonController button)
        {
            button.SendPressed();
            button.SendReleased();
            button.SendClicked();
        }

        private void WalkHeader(object header, DataTemplate template, Element list, int depth)
        {
            if (header is View view)
                Walk(view, depth);
            else if (template != null)
                Walk(Make(template, header, list), depth);
            else if (header != null)
                Add(depth, header.ToString());
        }

        private void List(Element list, IEnumerable source, bool grouped, DataTemplate itemTemplate, DataTemplate headerTemplate,
            BindingBase groupDisplay, object emptyView, DataTemplate emptyTemplate, int depth)
        {
            var all = source?.Cast<object>().ToList() ?? new List<object>();
            if (all.Count == 0)
            {
                if (emptyView is View emptyContent)
                    Walk(emptyContent, depth);
                else if (emptyTemplate != null)
                    Walk(Make(emptyTemplate, emptyView, list), depth);
                else if (emptyView != null)
                    Add(depth, emptyView.ToString());
                return;
            }
            for (var g = 0; g < all.Count; g++)
            {
                if (!grouped)
                {
                    Item(list, all[g], itemTemplate, -1, g, depth);
                    continue;
                }
                string header;
                if (headerTemplate != null)
                    header = Texts(Make(headerTemplate, all[g], list));
                else if (groupDisplay != null)
                {
                    // A binding serves one target: the list's own is copied.
                    var label = new Label { BindingContext = all[g] };
                    var binding = (Binding)groupDisplay;
                    label.SetBinding(Label.TextProperty, new Binding(binding.Path, BindingMode.OneWay, binding.Converter, binding.ConverterParameter, binding.StringFormat, binding.Source));
                    header = label.Text;
                }
                else
                    header = all[g].ToString();
                Add(depth, "-- " + header + " --");
                var index = 0;
                foreach (var item in (all[g] as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    Item(list, item, itemTemplate, g, index++, depth + 1);
            }
        }

        private void Item(Element list, object item, DataTemplate template, int group, int index, int depth)
        {
            var made = template == null ? null : Make(template, item, list);
            var selected = list is SelectableItemsView selectable && (Equals(selectable.SelectedItem, item) || selectable.SelectedItems?.Contains(item) == true)
                || list is ListView listView && Equals(listView.SelectedItem, item);
            Items.Add(new Target { Text = made == null ? item?.ToString() : Texts(made), Element = list, Act = () => Select(list, item, group, index) });
            var title = "item " + Items.Count + (selected ? " *" : string.Empty) + ": ";
            if (made == null)
            {
                Add(depth, title + item);
                return;
            }
            // The item's texts go on its line; what can be touched inside it follows, indented.
            var inner = new Screen();
            inner.Taps.AddRange(Taps);
            inner.Entries.AddRange(Entries);
            inner.Walk(made, 0);
            Add(depth, title + string.Join(" | ", inner.Lines.Where(l => !Touchable.IsMatch(l))));
            foreach (var line in inner.Lines.Where(l => Touchable.IsMatch(l)))
                Add(depth + 1, line);
            Taps.Clear();
            Taps.AddRange(inner.Taps);
            Entries.Clear();
            Entries.AddRange(inner.Entries);
        }

        /// <summary>A template's content for an item, as its list would show it.</summary>
        private static Element Make(DataTemplate template, object item, Element list)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            var content = template?.CreateContent() as Element;
            if (content == null)
                return null;
            content.Parent = list;
            content.BindingContext = item;
            switch (content)
            {
                case ViewCell cell: return cell.View;
                case TextCell text: return new StackLayout { Parent = list, BindingContext = item, Children = { new Label { Text = text.Text }, new Label { Text = text.Detail } } };
                // An ImageCell, SwitchCell or EntryCell comes back as the cell itself, which is
                // not a View, so its row shows no text and offers no switch or field, unlike a
                // real ListView, which draws those cells' text, image, switch or entry.
                default: return content;
            }
        }

        private static void Select(Element list, object item, int group, int index)
        {
            switch (list)
            {
                case ListView listView:
                    if (group < 0)
                        listView.NotifyRowTapped(index, null);
                    else
                        listView.NotifyRowTapped(group, index, null);
                    break;
                case SelectableItemsView view when view.SelectionMode == SelectionMode.Single:
                    view.SelectedItem = item;
                    break;
                case SelectableItemsView view when view.SelectionMode == SelectionMode.Multiple:
                    if (view.SelectedItems.Contains(item))
                        view.SelectedItems.Remove(item);
                    else
                        view.SelectedItems.Add(item);
                    break;
                default:
                    throw new InvalidOperationException("this list has no selection");
            }
        }

        /// <summary>The texts a view shows (not what can be touched in it), on one line.</summary>
        private static string Texts(Element element)
        {
            switch (element)
            {
                case null: return string.Empty;
                case Label label: return LabelText(label);
                case Image image: return "image: " + Describe(image.Source);
            }
            var inner = new Screen();
            foreach (var child in Children(element))
                inner.Walk(child, 0);
            return string.Join(" | ", inner.Lines.Select(l => l.Trim()).Where(l => !Touchable.IsMatch(l)));
        }

        private static string LabelText(Label label)
        {
            var text = label.FormattedText?.ToString() ?? label.Text ?? string.Empty;
            if (label.TextType == TextType.Html)
                text = System.Net.WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " "));
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        private static string Describe(ImageSource source)
        {
            switch (source)
            {
                case null: return "none";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return "glyph " + font.Glyph;
                case StreamImageSource stream:
                    try
                    {
                        using (var data = stream.Stream(CancellationToken.None).GetAwaiter().GetResult())
                        {
                            if (data == null)
                                return "no image";
                            var bytes = new MemoryStream();
                            data.CopyTo(bytes);
                            // The bytes are kept beside the app's data, named by their hash, so a
                            // script or test can look at the picture itself.
                            var file = Path.Combine(Phone.PhoneState.DataFolder + "-screen",
                                Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(bytes.ToArray())).Substring(0, 16) + ".png");
                            if (!File.Exists(file))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(file));
                                File.WriteAllBytes(file, bytes.ToArray());
                            }
                            return bytes.Length + " bytes (" + file + ")";
                        }
                    }
                    catch (Exception e)
                    {
                        return "unreadable (" + e.GetType().Name + ")";
                    }
                default: return source.ToString();
            }
        }
    }
}
