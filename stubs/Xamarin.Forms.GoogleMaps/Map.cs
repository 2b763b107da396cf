// Stands in for Xamarin.Forms.GoogleMaps.Map and its event args (Xamarin.Forms.GoogleMaps package).
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>
    /// A map view: holds its pins, the selected pin and the visible region. Nothing is drawn;
    /// <see cref="SendPinClicked"/> and <see cref="SendMapClicked"/> do what a finger does.
    /// </summary>
    public class Map : View
    {
        public static readonly BindableProperty SelectedPinProperty = BindableProperty.Create(nameof(SelectedPin), typeof(Pin), typeof(Map), default(Pin), BindingMode.TwoWay);

        public static readonly BindableProperty VisibleRegionProperty = BindableProperty.Create(nameof(VisibleRegion), typeof(MapSpan), typeof(Map), default(MapSpan));

        readonly ObservableCollection<Pin> pins = new ObservableCollection<Pin>();

        public Map()
        {
            pins.CollectionChanged += OnPinsChanged;
        }

        /// <summary>The pins on the map, in the order added.</summary>
        public ObservableCollection<Pin> Pins => pins;

        public Pin SelectedPin
        {
            get => (Pin)GetValue(SelectedPinProperty);
            set => SetValue(SelectedPinProperty, value);
        }

        /// <summary>The region last moved to; null before any move.</summary>
        public MapSpan VisibleRegion
        {
            get => (MapSpan)GetValue(VisibleRegionProperty);
            private set => SetValue(VisibleRegionProperty, value);
        }

        public event EventHandler<PinClickedEventArgs> PinClicked;
        public event EventHandler<MapClickedEventArgs> MapClicked;

        /// <summary>Moves the camera to the span; the move is immediate whether animated or not.</summary>
        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            if (mapSpan == null)
                throw new ArgumentNullException(nameof(mapSpan));
            VisibleRegion = mapSpan;
        }

        /// <summary>A tap on a pin: raises PinClicked and, unless a handler set Handled, selects the pin.</summary>
        public bool SendPinClicked(Pin pin)
        {
            if (pin == null || !pins.Contains(pin))
                return false;
            var args = new PinClickedEventArgs(pin);
            PinClicked?.Invoke(this, args);
            if (!args.Handled)
                SelectedPin = pin;
            return args.Handled;
        }

        /// <summary>A tap on the map away from any pin: clears the selection and raises MapClicked.</summary>
        public void SendMapClicked(Position point)
        {
            SelectedPin = null;
            MapClicked?.Invoke(this, new MapClickedEventArgs(point));
        }

        void OnPinsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A selected pin that leaves the map is no longer selected.
            if (SelectedPin != null && !pins.Contains(SelectedPin))
                SelectedPin = null;
        }
    }

    public sealed class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }

        /// <summary>Set by a handler to keep the map from selecting the pin.</summary>
        public bool Handled { get; set; }
    }

    public sealed class MapClickedEventArgs : EventArgs
    {
        public MapClickedEventArgs(Position point)
        {
            Point = point;
        }

        public Position Point { get; }
    }
}
