// Part of the console stand-in for the phone platform: what a renderer would draw, as text lines,
// and the views on screen that the typed commands act on.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ConsolePlatform
{
    public static class Screen
    {
        /// <summary>
        /// The visible elements under root, depth first, the cells of lists and tables included.
        /// </summary>
        public static IEnumerable<Element> Elements(Element root)
        {
            if (root is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return root;
            foreach (Element child in Children(root))
            {
                foreach (Element element in Elements(child))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// A list's cells with their group and their place in it, in the order they are shown.
        /// </summary>
        public static List<(int Group, int Index, Cell Cell)> Cells(ListView list)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var cells = new List<(int, int, Cell)>();
            if (!list.IsGroupingEnabled)
            {
                cells.AddRange(items.Select((cell, index) => (0, index, cell)));
                return cells;
            }
            for (int group = 0; group < items.Count; group++)
            {
                cells.AddRange(items.GetGroup(group).Select((cell, index) => (group, index, cell)));
            }
            return cells;
        }

        public static List<string> Lines(Element element)
        {
            var lines = new List<string>();
            Print(element, lines);
            return lines;
        }

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ListView list:
                    return Cells(list).Select(cell => cell.Cell);
                case TableView table:
                    return table.Root.SelectMany(section => section);
                case ViewCell cell:
                    return new[] { cell.View };
                default:
                    return ((IElementController)element).LogicalChildren;
            }
        }

        private static void Print(Element element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        lines.Add("(loading)");
                    }
                    break;
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                    {
                        lines.Add(label.Text);
                    }
                    break;
                case Entry entry:
                    lines.Add(entry.StyleId + ": " + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text));
                    break;
                case Editor editor:
                    lines.Add(editor.StyleId + ": " + editor.Text);
                    break;
                case Button button:
                    lines.Add("[" + button.StyleId + ": " + button.Text + "]");
                    break;
                case SwitchCell switchCell:
                    lines.Add(switchCell.StyleId + ": " + switchCell.Text + " " + (switchCell.On ? "on" : "off"));
                    break;
                case TextCell textCell:
                    lines.Add(textCell.Text);
                    break;
                case Picker picker:
                    lines.Add(picker.StyleId + ": " + picker.Items.ElementAtOrDefault(picker.SelectedIndex));
                    lines.AddRange(picker.Items.Select((item, index) => "  " + (index + 1) + ". " + item));
                    break;
                case Image image:
                    // Only URI and file sources give a line; an image from a stream or any other
                    // source prints nothing, though a renderer would show it.
                    string source = (image.Source as UriImageSource)?.Uri.OriginalString ?? (image.Source as FileImageSource)?.File;
                    if (!string.IsNullOrEmpty(source))
                    {
                        lines.Add("image: " + source);
                    }
                    break;
                case WebView webView:
                    // The HTML or URL is printed as it stands, where a real renderer would draw
                    // the page; any other source type adds a null line.
                    lines.Add((webView.Source as HtmlWebViewSource)?.Html ?? (webView.Source as UrlWebViewSource)?.Url);
                    break;
                case ListView list:
                    PrintList(list, lines);
                    break;
                case TableView table:
                    foreach (TableSection section in table.Root)
                    {
                        lines.Add("-- " + section.Title + " --");
                        foreach (Cell cell in section)
                        {
                            Print(cell, lines);
                        }
                    }
                    break;
                case Grid grid:
                    // Children are placed by their row and column alone; spans are not read, so a
                    // child spanning several cells shows once, at its first row and column.
                    foreach (var row in grid.Children.GroupBy(Grid.GetRow).OrderBy(row => row.Key))
                    {
                        string text = string.Join(" | ", row.OrderBy(Grid.GetColumn).SelectMany(Lines));
                        bool collapsed = row.Key < grid.RowDefinitions.Count && grid.RowDefinitions[row.Key].Height.IsAbsolute && grid.RowDefinitions[row.Key].Height.Value == 0;
                        if (text != "" && !collapsed)
                        {
                            lines.Add(text);
                        }
                    }
                    break;
                default:
                    foreach (Element child in Children(element))
                    {
                        Print(child, lines);
                    }
                    break;
            }
        }

        /// <summary>
        /// Items numbered from 1 across groups, each as its cell's texts; group labels above.
        /// </summary>
        private static void PrintList(ListView list, List<string> lines)
        {
            var items = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            int number = 0;
            int lastGroup = -1;
            foreach (var (group, _, cell) in Cells(list))
            {
                if (list.IsGroupingEnabled && group != lastGroup)
                {
                    lastGroup = group;
                    lines.Add("-- " + string.Join(" ", Lines(items.GetGroup(group).HeaderContent)) + " --");
                }
                lines.Add(++number + ". " + string.Join(" | ", Lines(cell)));
            }
        }
    }
}
