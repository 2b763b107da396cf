// Stands in for Plugin.AppShortcuts.CrossAppShortcuts and IAppShortcuts (Plugin.AppShortcuts package).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Plugin.AppShortcuts.Icons;

namespace Plugin.AppShortcuts
{
    public interface IAppShortcuts
    {
        /// <summary>Android initialisation; loads the saved list.</summary>
        void Init();
        Task AddShortcut(Shortcut shortcut);
        Task<List<Shortcut>> GetShortcuts();
        Task RemoveShortcut(string shortcutId);
    }

    public static class CrossAppShortcuts
    {
        static readonly Lazy<IAppShortcuts> implementation = new Lazy<IAppShortcuts>(() => new AppShortcutsImplementation());

        /// <summary>Launcher shortcuts are available on this platform.</summary>
        public static bool IsSupported => true;

        public static IAppShortcuts Current => implementation.Value;
    }

    /// <summary>
    /// The app's launcher shortcuts, in the order added, kept in memory and in
    /// LocalApplicationData/Plugin.AppShortcuts/shortcuts.json so they outlive the process.
    /// </summary>
    public class AppShortcutsImplementation : IAppShortcuts
    {
        readonly object gate = new object();
        List<Shortcut> shortcuts;

        /// <summary>
        /// This stub keeps shortcuts only in this JSON file, so nothing appears on a launcher. The
        /// Plugin.AppShortcuts package instead hands them to the platform: Android's
        /// ShortcutManager or iOS home-screen quick actions.
        /// </summary>
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Plugin.AppShortcuts", "shortcuts.json");

        public void Init()
        {
            lock (gate)
                Load();
        }

        public Task AddShortcut(Shortcut shortcut)
        {
            if (shortcut == null)
                throw new ArgumentNullException(nameof(shortcut));
            lock (gate)
            {
                Load();
                if (string.IsNullOrEmpty(shortcut.ShortcutId))
                    shortcut.ShortcutId = Guid.NewGuid().ToString();
                shortcuts.RemoveAll(s => s.ShortcutId == shortcut.ShortcutId);
                shortcuts.Add(shortcut);
                Save();
            }
            return Task.CompletedTask;
        }

        public Task<List<Shortcut>> GetShortcuts()
        {
            lock (gate)
            {
                Load();
                return Task.FromResult(shortcuts.ToList());
            }
        }

        public Task RemoveShortcut(string shortcutId)
        {
            lock (gate)
            {
                Load();
                if (shortcuts.RemoveAll(s => s.ShortcutId == shortcutId) > 0)
                    Save();
            }
            return Task.CompletedTask;
        }

        void Load()
        {
            if (shortcuts != null)
                return;
            shortcuts = new List<Shortcut>();
            if (!File.Exists(FilePath))
                return;
            var saved = JsonSerializer.Deserialize<List<SavedShortcut>>(File.ReadAllText(FilePath)) ?? new List<SavedShortcut>();
            shortcuts.AddRange(saved.Select(s => new Shortcut(s.ShortcutId)
            {
                Label = s.Label,
                Description = s.Description,
                Uri = s.Uri,
                Icon = s.IconName == null ? null : new CustomIcon(s.IconName)
            }));
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            var saved = shortcuts.Select(s => new SavedShortcut
            {
                ShortcutId = s.ShortcutId,
                Label = s.Label,
                Description = s.Description,
                Uri = s.Uri,
                IconName = s.Icon?.IconName
            }).ToList();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved));
        }

        class SavedShortcut
        {
            public string ShortcutId { get; set; }
            public string Label { get; set; }
            public string Description { get; set; }
            public string Uri { get; set; }
            public string IconName { get; set; }
        }
    }
}
