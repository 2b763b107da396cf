// Stand-in for the animation types of Rg.Plugins.Popup (Rg.Plugins.Popup.Animations, .Enums): plain data.
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>An animation a popup page runs when it appears and disappears.</summary>
    public interface IPopupAnimation
    {
    }

    /// <summary>Slides the popup in from one side and out to another.</summary>
    public class MoveAnimation : IPopupAnimation
    {
        public bool HasBackgroundAnimation { get; set; }
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    /// <summary>The side a <see cref="Animations.MoveAnimation"/> moves from or to.</summary>
    public enum MoveAnimationOptions
    {
        Left,
        Right
    }
}
