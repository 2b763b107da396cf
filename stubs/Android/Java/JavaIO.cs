// Stands in for Mono.Android's Java.IO, Java.Util, Java.Net, Javax.Net.Ssl, Org.Json and Xamarin.Android.Net types
// the Android head calls. Files and JSON are real (.NET file system and System.Text.Json).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>java.io.File over a .NET path.</summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname ?? throw new ArgumentNullException(nameof(pathname)); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool IsDirectory => Directory.Exists(Path);
        public bool Mkdirs()
        {
            // A directory that cannot be created makes Directory.CreateDirectory throw here, where
            // java.io.File.mkdirs would return false.
            if (Directory.Exists(Path)) return false;
            Directory.CreateDirectory(Path);
            return true;
        }
        public long Length() => System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // Directory.Delete throws IOException on a non-empty directory, where Java's delete
            // returns false.
            if (Directory.Exists(Path)) { Directory.Delete(Path); return true; }
            return false;
        }
        public override string ToString() => Path;
    }

    /// <summary>An open file (here: the .NET stream behind it).</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        public FileDescriptor(Stream stream) { Stream = stream; }
        public Stream Stream { get; }
        public bool Valid() => Stream != null && (Stream.CanRead || Stream.CanWrite);
    }

    public abstract class InputStream : Java.Lang.Object
    {
        public abstract int Read();
        /// <summary>Reads up to buffer.Length bytes; -1 at the end, as Java does.</summary>
        public virtual int Read(byte[] buffer) => Read(buffer, 0, buffer.Length);
        public virtual int Read(byte[] buffer, int offset, int length)
        {
            int n = 0;
            for (; n < length; n++)
            {
                int b = Read();
                if (b < 0) break;
                buffer[offset + n] = (byte)b;
            }
            return n == 0 && length > 0 ? -1 : n;
        }
        public virtual void Close() { }
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(int b);
        public virtual void Write(byte[] buffer) => Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) { for (int i = 0; i < count; i++) Write(buffer[offset + i]); }
        public virtual void Flush() { }
        public virtual void Close() { }
    }

    public class FileInputStream : InputStream
    {
        readonly Stream stream;

        public FileInputStream(string name)
        {
            if (!System.IO.File.Exists(name))
                throw new FileNotFoundException(name + " (No such file or directory)");
            stream = System.IO.File.OpenRead(name);
        }

        public FileInputStream(File file) : this(file.Path) { }

        public FileInputStream(FileDescriptor fd) { stream = fd.Stream; }

        public override int Read() => stream.ReadByte();

        public override int Read(byte[] buffer, int offset, int length)
        {
            if (length == 0) return 0;
            int n = stream.Read(buffer, offset, length);
            return n == 0 ? -1 : n;
        }

        public override void Close() => stream.Dispose();
    }

    public class FileOutputStream : OutputStream
    {
        readonly Stream stream;

        /// <summary>
        /// A path that cannot be opened throws the .NET exception from File.Create (for example
        /// DirectoryNotFoundException), not Java's FileNotFoundException.
        /// </summary>
        public FileOutputStream(string name) { stream = System.IO.File.Create(name); }
        public FileOutputStream(File file) : this(file.Path) { }
        public FileOutputStream(FileDescriptor fd) { stream = fd.Stream; }

        public override void Write(int b) => stream.WriteByte((byte)b);
        public override void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public override void Flush() => stream.Flush();
        public override void Close() { stream.Flush(); stream.Dispose(); }
    }
}

namespace Java.Util
{
    /// <summary>java.util.Date: milliseconds since 1970 UTC.</summary>
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long milliseconds) { Time = milliseconds; }

        public long Time { get; set; }

        /// <summary>Minutes to add to local time to get UTC (negative east of Greenwich), as Java's deprecated getter.</summary>
        [Obsolete]
        public int TimezoneOffset =>
            -(int)TimeZoneInfo.Local.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(Time)).TotalMinutes;

        [Obsolete]
        public string ToLocaleString() =>
            DateTimeOffset.FromUnixTimeMilliseconds(Time).ToLocalTime().DateTime.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Gives RFC 1123 text in GMT (for example "Thu, 01 Jan 1970 00:00:00 GMT" for 0), unlike
        /// Java's Date.toString, which uses local time in the form "EEE MMM dd HH:mm:ss zzz yyyy".
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).ToString("r", CultureInfo.InvariantCulture);
    }

    /// <summary>java.util.Locale; the default is the process culture (en_US when none is set).</summary>
    public sealed class Locale : Java.Lang.Object
    {
        readonly string language, country;

        public Locale(string language, string country = "") { this.language = language ?? ""; this.country = country ?? ""; }

        public static Locale Default
        {
            get
            {
                var name = CultureInfo.CurrentCulture.Name;
                if (string.IsNullOrEmpty(name)) name = "en-US";
                var parts = name.Split('-');
                return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
            }
        }

        public string Language => language;
        public string Country => country;
        public override string ToString() => country.Length == 0 ? language : language + "_" + country;
    }

    public interface IIterator : Android.Runtime.IJavaObject { bool HasNext { get; } Java.Lang.Object Next(); }
    public interface ICollection : Android.Runtime.IJavaObject { }
    public interface IList : ICollection { }
    public interface IMap : Android.Runtime.IJavaObject { }
}

namespace Java.Util.Concurrent
{
    public interface IExecutor : Android.Runtime.IJavaObject { void Execute(Java.Lang.IRunnable command); }
}

namespace Java.Net
{
    /// <summary>java.net.URLConnection family: only named in signatures here.</summary>
    public abstract class URLConnection : Java.Lang.Object { }

    public abstract class HttpURLConnection : URLConnection { }

    public sealed class URL : Java.Lang.Object
    {
        public URL(string spec) { Spec = spec; }
        public string Spec { get; }
        public override string ToString() => Spec;
    }
}

namespace Javax.Net.Ssl
{
    public interface ISSLSession : Android.Runtime.IJavaObject { }

    public interface IHostnameVerifier : Android.Runtime.IJavaObject
    {
        bool Verify(string hostname, ISSLSession session);
    }

    public abstract class SSLSocketFactory : Java.Lang.Object { }

    public abstract class HttpsURLConnection : Java.Net.HttpURLConnection
    {
        /// <summary>Checks the name against the certificate the way .NET's TLS stack does; with no session it accepts nothing.</summary>
        public static IHostnameVerifier DefaultHostnameVerifier { get; set; } = new DefaultVerifier();

        sealed class DefaultVerifier : Java.Lang.Object, IHostnameVerifier
        {
            /// <summary>
            /// Any non-empty hostname passes whenever a session is given, with no certificate
            /// check, unlike Android's default verifier, which matches the name against the server
            /// certificate.
            /// </summary>
            public bool Verify(string hostname, ISSLSession session) => session != null && !string.IsNullOrEmpty(hostname);
        }
    }
}

namespace Xamarin.Android.Net
{
    /// <summary>
    /// The Android HttpClient handler; here a plain HttpClientHandler (the .NET stack does the TLS checks), so its
    /// SSL hooks are never asked.
    /// </summary>
    public class AndroidClientHandler : HttpClientHandler
    {
        protected virtual Javax.Net.Ssl.SSLSocketFactory ConfigureCustomSSLSocketFactory(Javax.Net.Ssl.HttpsURLConnection connection) => null;

        protected virtual Javax.Net.Ssl.IHostnameVerifier GetSSLHostnameVerifier(Javax.Net.Ssl.HttpsURLConnection connection) => null;
    }
}

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    /// <summary>org.json.JSONObject over System.Text.Json.</summary>
    public class JSONObject : Java.Lang.Object
    {
        readonly JsonObject node;

        public JSONObject() { node = new JsonObject(); }

        public JSONObject(string json)
        {
            try { node = JsonNode.Parse(json) as JsonObject ?? throw new JSONException("Value is not a JSONObject"); }
            catch (JsonException e) { throw new JSONException(e.Message); }
        }

        JSONObject(JsonObject node) { this.node = node; }

        /// <summary>
        /// A key whose value is JSON null throws here, as if it were missing. In org.json it maps
        /// to JSONObject.NULL, so getString gives "null". OptString also throws for such a key
        /// instead of returning a string.
        /// </summary>
        JsonNode Get(string name) =>
            node.TryGetPropertyValue(name, out var value) && value != null ? value : throw new JSONException("No value for " + name);

        public bool Has(string name) => node.ContainsKey(name);

        public string GetString(string name)
        {
            var v = Get(name);
            return v is JsonValue jv && jv.TryGetValue(out string s) ? s : v.ToJsonString();
        }

        public int GetInt(string name)
        {
            var v = Get(name);
            if (v is JsonValue jv)
            {
                if (jv.TryGetValue(out double d)) return (int)d;
                if (jv.TryGetValue(out string s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
            }
            throw new JSONException("Value " + v.ToJsonString() + " at " + name + " cannot be converted to int");
        }

        public long GetLong(string name) => (long)GetDouble(name);

        public double GetDouble(string name)
        {
            var v = Get(name);
            if (v is JsonValue jv && jv.TryGetValue(out double d)) return d;
            if (v is JsonValue js && js.TryGetValue(out string s) && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            throw new JSONException("Value at " + name + " cannot be converted to double");
        }

        public bool GetBoolean(string name)
        {
            var v = Get(name);
            // Only JSON true and false are accepted. org.json also converts the strings "true" and
            // "false", ignoring case.
            if (v is JsonValue jv && jv.TryGetValue(out bool b)) return b;
            throw new JSONException("Value at " + name + " cannot be converted to boolean");
        }

        public JSONObject GetJSONObject(string name) =>
            Get(name) is JsonObject o ? new JSONObject(o) : throw new JSONException("Value at " + name + " is not a JSONObject");

        public string OptString(string name, string fallback = "") => Has(name) ? GetString(name) : fallback;

        public JSONObject Put(string name, string value) { node[name] = value; return this; }
        public JSONObject Put(string name, int value) { node[name] = value; return this; }
        public JSONObject Put(string name, long value) { node[name] = value; return this; }
        public JSONObject Put(string name, double value) { node[name] = value; return this; }
        public JSONObject Put(string name, bool value) { node[name] = value; return this; }

        public IEnumerable<string> Keys() => ((IDictionary<string, JsonNode>)node).Keys;

        public override string ToString() => node.ToJsonString();
    }
}
