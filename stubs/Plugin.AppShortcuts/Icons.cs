// Stands in for Plugin.AppShortcuts.Icons (Plugin.AppShortcuts package).
namespace Plugin.AppShortcuts.Icons
{
    /// <summary>The icon a shortcut shows in the launcher.</summary>
    public interface IShortcutIcon
    {
        string IconName { get; }
    }

    /// <summary>An icon from the app's own drawable resources, by name.</summary>
    public class CustomIcon : IShortcutIcon
    {
        public CustomIcon(string iconName)
        {
            IconName = iconName;
        }

        public string IconName { get; }

        public override string ToString() => IconName;
    }
}
