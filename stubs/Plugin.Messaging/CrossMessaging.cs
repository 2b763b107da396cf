// Stand-in for Xam.Plugins.Messaging: there is no phone line here, so a call prints one line.
using System;

namespace Plugin.Messaging
{
    /// <summary>Entry point of the plugin.</summary>
    public static class CrossMessaging
    {
        public static IMessaging Current { get; } = new MessagingImplementation();
    }

    public interface IMessaging
    {
        IPhoneCallTask PhoneDialer { get; }
    }

    public interface IPhoneCallTask
    {
        bool CanMakePhoneCall { get; }
        void MakePhoneCall(string number, string name = null);
    }

    class MessagingImplementation : IMessaging
    {
        public IPhoneCallTask PhoneDialer { get; } = new PhoneCallTask();
    }

    /// <summary>Prints <c>[dialer] number</c> for each call.</summary>
    class PhoneCallTask : IPhoneCallTask
    {
        public bool CanMakePhoneCall => true;

        public void MakePhoneCall(string number, string name = null)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            Console.Out.WriteLine("[dialer] " + number);
        }
    }
}
