// Stand-in for Acr.UserDialogs (UserDialogs, IUserDialogs): a loading dialog that prints "[loading] text" to the console.
using System;

namespace Acr.UserDialogs
{
    /// <summary>The dialogs the app shows.</summary>
    public interface IUserDialogs
    {
        /// <summary>Shows the loading dialog with <paramref name="title"/>.</summary>
        void ShowLoading(string title = null);

        /// <summary>Hides the loading dialog if one is showing.</summary>
        void HideLoading();
    }

    /// <summary>Entry point: <see cref="Instance"/> and the Android <see cref="Init"/>.</summary>
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new ConsoleUserDialogs();

        /// <summary>Called from the activity's OnCreate; the argument is the Android Activity.</summary>
        public static void Init(object activity)
        {
        }
    }

    class ConsoleUserDialogs : IUserDialogs
    {
        public void ShowLoading(string title = null)
        {
            Console.Out.WriteLine("[loading] " + (title ?? string.Empty));
        }

        public void HideLoading()
        {
        }
    }
}
