// Stands in for the Salesforce Marketing Cloud SDK binding class InboxMessage (with its nested Media), which Com.Salesforce.Marketingcloud's
// InboxMessageInvoker, listeners and IInboxMessageManager name but the first commit lacks. Compiled into the binding
// assembly SELLEZO.Android.Binding.SF.MobilePush (Com.Salesforce.Marketingcloud's project), as the generator would have put it.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
    /// <summary>An inbox message of the SDK; the abstract members are the ones Com.Salesforce.Marketingcloud's invoker overrides.</summary>
    [Register("com/salesforce/marketingcloud/messages/inbox/InboxMessage", DoNotGenerateAcw = true)]
    public abstract class InboxMessage : Java.Lang.Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("com/salesforce/marketingcloud/messages/inbox/InboxMessage", typeof(InboxMessage));

        /// <summary>A peer made from .NET (no Java object behind it).</summary>
        protected InboxMessage() { }

        protected InboxMessage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override JniPeerMembers JniPeerMembers => _members;

        public abstract string A();
        public abstract string Alert();
        public abstract string B();
        public abstract int C();
        public abstract string Custom();
        public abstract IDictionary<string, string> CustomKeys();
        public abstract int D();
        public abstract Java.Util.Date EndDateUtc();
        public abstract Org.Json.JSONObject F();
        public abstract string Id();
        public abstract Media InvokeMedia();
        public abstract Java.Util.Date SendDateUtc();
        public abstract string Sound();
        public abstract Java.Util.Date StartDateUtc();
        public abstract string Subject();
        public abstract string Title();
        public abstract string Url();

        /// <summary>Whether the message was read; on a Java peer this asks Java (no Java VM here).</summary>
        [Register("read", "()Z", "")]
        public virtual unsafe bool Read() => _members.InstanceMethods.InvokeVirtualBooleanMethod("read.()Z", this, null);

        /// <summary>The media attached to a message.</summary>
        [Register("com/salesforce/marketingcloud/messages/inbox/InboxMessage$Media", DoNotGenerateAcw = true)]
        public class Media : Java.Lang.Object
        {
            protected Media(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }
}
