// Stands in for Mono.Android's Android.Graphics (Color, Typeface, Bitmap, Paint, RectF), Android.Graphics.Drawables
// and Android.Animation. Colors are real ARGB values; drawables and animators keep their settings only.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Android.Content.Res;

namespace Android.Graphics
{
    /// <summary>An ARGB color.</summary>
    public readonly struct Color : IEquatable<Color>
    {
        readonly uint argb;

        public Color(int argb) { this.argb = (uint)argb; }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        public Color(byte r, byte g, byte b, byte a) { argb = (uint)(a << 24 | r << 16 | g << 8 | b); }
        Color(int a, int r, int g, int b) { argb = (uint)((a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255)); }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color Cyan => new Color(unchecked((int)0xFF00FFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(alpha, red, green, blue);
        public static Color Rgb(int red, int green, int blue) => new Color(255, red, green, blue);

        public static int GetAlphaComponent(int color) => (color >> 24) & 255;
        public static int GetRedComponent(int color) => (color >> 16) & 255;
        public static int GetGreenComponent(int color) => (color >> 8) & 255;
        public static int GetBlueComponent(int color) => color & 255;

        /// <summary>Parses #RRGGBB or #AARRGGBB; anything else throws, as Android does.</summary>
        public static Color ParseColor(string colorString)
        {
            if (colorString != null && colorString.Length > 1 && colorString[0] == '#'
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
            {
                if (colorString.Length == 7) return new Color(unchecked((int)(v | 0xFF000000)));
                if (colorString.Length == 9) return new Color(unchecked((int)v));
            }
            // Only hex forms are accepted. Names such as "red" or "gray" throw here, unlike
            // Android's parseColor, which accepts a set of colour names.
            throw new ArgumentException("Unknown color");
        }

        public int ToArgb() => unchecked((int)argb);

        public static implicit operator int(Color color) => unchecked((int)color.argb);
        public static explicit operator Color(int argb) => new Color(argb);
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => other.argb == argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => (int)argb;
        public override string ToString() => "#" + argb.ToString("X8", CultureInfo.InvariantCulture);
    }

    /// <summary>A font face; made from an asset or a file that must exist.</summary>
    public sealed class Typeface : Java.Lang.Object
    {
        Typeface(string source) { Source = source; }

        public string Source { get; }

        public static Typeface Default { get; } = new Typeface("default");
        public static Typeface DefaultBold { get; } = new Typeface("default-bold");

        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            using (mgr.Open(path)) { }
            return new Typeface("asset:" + path);
        }

        public static Typeface CreateFromFile(string path)
        {
            if (!File.Exists(path)) throw new Java.Lang.RuntimeException("Font asset not found " + path);
            return new Typeface(path);
        }
    }

    /// <summary>Image bytes as loaded.</summary>
    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(byte[] data) { Data = data; }
        public byte[] Data { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public PaintStyle Style { get; set; }
        public float StrokeWidth { get; set; }
    }

    public enum PaintStyle { Fill = 0, Stroke = 1, FillAndStroke = 2 }

    public class RectF : Java.Lang.Object
    {
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public ColorStateList TintList { get; internal set; }
    }

    /// <summary>A drawable from the app's resources (blank placeholders here).</summary>
    public sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id) { Id = id; }
        public int Id { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }
        public ColorStateList Color { get; private set; }
        public float CornerRadius { get; private set; }
        public float[] CornerRadii { get; private set; }
        public int StrokeWidth { get; private set; }
        public ColorStateList StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetColor(Color argb) => Color = ColorStateList.ValueOf(argb);
        public void SetColor(ColorStateList colorStateList) => Color = colorStateList;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetCornerRadii(float[] radii) => CornerRadii = radii;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = ColorStateList.ValueOf(color); }
        /// <summary>
        /// The dash width and gap are dropped, so a dashed stroke is stored as a solid one, unlike
        /// Android, which draws dashes.
        /// </summary>
        public void SetStroke(int width, Color color, float dashWidth, float dashGap) => SetStroke(width, color);
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers) { Layers = layers; }
        public Drawable[] Layers { get; }
    }
}

namespace Android.Animation
{
    /// <summary>Animates a property; with nothing drawn it sets the end value when started.</summary>
    public class ObjectAnimator : Java.Lang.Object
    {
        Java.Lang.Object target;
        string propertyName;
        float[] values;

        public long Duration { get; private set; } = 300;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) =>
            new ObjectAnimator { target = target, propertyName = propertyName, values = values };

        public ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }

        public void Start()
        {
            if (target == null || values == null || values.Length == 0) return;
            // Android calls the target's setter, such as setAlpha. Here the name is capitalised to
            // find a CLR property ("alpha" becomes "Alpha"), and only a public writable float
            // property gets the last value, at once; Duration is kept but never waited on.
            var name = char.ToUpperInvariant(propertyName[0]) + propertyName.Substring(1);
            var prop = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (prop != null && prop.CanWrite && prop.PropertyType == typeof(float))
                prop.SetValue(target, values[values.Length - 1]);
        }
    }
}
