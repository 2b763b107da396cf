// Stands in for Plugin.AppShortcuts.Shortcut (Plugin.AppShortcuts package).
using Plugin.AppShortcuts.Icons;

namespace Plugin.AppShortcuts
{
    /// <summary>A launcher shortcut: a label and an icon that open the app at a URI.</summary>
    public class Shortcut
    {
        public Shortcut()
        {
        }

        internal Shortcut(string shortcutId)
        {
            ShortcutId = shortcutId;
        }

        /// <summary>Given when the shortcut is added, unless set before.</summary>
        public string ShortcutId { get; internal set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public IShortcutIcon Icon { get; set; }
        public string Uri { get; set; }

        public override string ToString() => $"{Label} -> {Uri}";
    }
}
