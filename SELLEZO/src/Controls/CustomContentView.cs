/*
 * A content view that slides in and out along one Direction when its Visible property flips, and
 * that can be dismissed by a swipe. Setting Direction moves the view off-screen on that side at
 * once. Setting Visible to true then shows the view and slides it back to its origin, and setting
 * it to false slides it out again. With Direction.None, Visible maps straight to IsVisible with no
 * animation. Swipe recognizers for all four directions feed OnSwiped, which sets Visible to false
 * and runs SwipedCommand when SwipeToDismiss is on and the swipe matches Direction.
 */
using System;
using System.Windows.Input;
using SELLEZO.Helpers;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CustomContentView : ContentView
    {
        #region Pop Animation

        /// <summary>
        /// Offsets used here and in Translate are fixed: 500 units sideways and 1000 vertically,
        /// not the view's measured size.
        /// </summary>
        public static readonly BindableProperty directionProperty = BindableProperty.Create(
           nameof(Direction),
           typeof(Direction),
           typeof(CustomContentView),
            Direction.None,
           BindingMode.TwoWay,
           propertyChanged: DirectionPropertyChanged);

        public static readonly BindableProperty VisibleProperty = BindableProperty.Create(
            nameof(Visible),
            typeof(bool),
            typeof(CustomContentView),
            false,
            BindingMode.OneWay,
            propertyChanged: VisiblePropertyChanged);

        public static readonly BindableProperty SwipeToDismissProperty = BindableProperty.Create(
           nameof(SwipeToDismiss),
           typeof(bool),
           typeof(CustomContentView),
           false,
           BindingMode.TwoWay);

        /// <summary>
        /// Slide time in milliseconds for showing and hiding; the move made on a Direction change
        /// always takes 250 ms.
        /// </summary>
        public static readonly BindableProperty durationProperty = BindableProperty.Create(
            nameof(Duration),
            typeof(int),
            typeof(CustomContentView),
            500,
            BindingMode.TwoWay);

        public Direction Direction
        {
            get { return (Direction)GetValue(directionProperty); }
            set { SetValue(directionProperty, value); }
        }

        public int Duration
        {
            get { return (int)GetValue(durationProperty); }
            set { SetValue(durationProperty, value); }
        }

        public bool SwipeToDismiss
        {
            get { return (bool)GetValue(SwipeToDismissProperty); }
            set { SetValue(SwipeToDismissProperty, value); }
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// Reads the new value back through view.Direction; Direction.None matches no case, so the
        /// view stays where it is.
        /// </summary>
        private static void DirectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CustomContentView view = bindable as CustomContentView;
            if (view == null)
                return;
            switch (view.Direction)
            {
                case Direction.Left:
                    view.TranslateTo(-500, 0, 250, null);
                    break;

                case Direction.Right:
                    view.TranslateTo(500, 0, 250, null);
                    break;

                case Direction.Up:
                    view.TranslateTo(0, -1000, 250, null);
                    break;

                case Direction.Down:
                    view.TranslateTo(0, 1000, 250, null);
                    break;

            }
        }

        private static void VisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Fallback used when Duration cannot be converted; e.g. a negative value makes
            // Convert.ToUInt32 throw an OverflowException, which is logged, and 500 is kept.
            uint duration = 500;
            CustomContentView view = bindable as CustomContentView;
            if (view == null)
                return;
            if (oldValue == newValue)
                return;
            if (view.Direction == Direction.None)
            {
                view.IsVisible = (bool)newValue;
                return;
            }
            try
            {
                duration = Convert.ToUInt32(view.Duration);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "VisiblePropertyChanged", false);
            }

            if ((bool)newValue)
            {
                // IsVisible is set to true before the slide starts, so the move back to the origin
                // is seen.
                view.IsVisible = true;
                view.TranslateTo(0, 0, duration, Xamarin.Forms.Easing.CubicOut);
            }
            else
            {
                // The slide-out runs in Translate without being awaited, so this handler returns
                // before the animation ends; IsVisible is left true.
                view.Translate(view);
            }
        }

        /// <summary>
        /// Repeats the duration fallback, then awaits a slide toward the same offsets used for
        /// Direction changes, with SinOut easing.
        /// </summary>
        private async void Translate(CustomContentView view)
        {
            uint duration = 500;
            try
            {
                duration = Convert.ToUInt32(view.Duration);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Translate", false);
            }
            switch (view.Direction)
            {
                case Direction.Left:
                    await view.TranslateTo(-500, 0, duration, Easing.SinOut);
                    break;
                case Direction.Right:
                    await view.TranslateTo(500, 0, duration, Easing.SinOut);
                    break;
                case Direction.Up:
                    await view.TranslateTo(0, -1000, duration, Easing.SinOut);
                    break;
                case Direction.Down:
                    await view.TranslateTo(0, 1000, duration, Easing.SinOut);
                    break;
            }

        }

        #endregion
        
        #region CustomSwipeRecognizer
        /// <summary>
        /// Starts hidden so the first change of Visible to true can animate it in; all four
        /// recognizers share one handler, which filters by direction.
        /// </summary>
        public CustomContentView()
        {
            IsVisible = false;
            var swipeLeft = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            var swipeRight = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            var swipeUp = new SwipeGestureRecognizer { Direction = SwipeDirection.Up };
            var swipeDown = new SwipeGestureRecognizer { Direction = SwipeDirection.Down };
            swipeLeft.Swiped += OnSwiped;
            swipeRight.Swiped += OnSwiped;
            swipeUp.Swiped += OnSwiped;
            swipeDown.Swiped += OnSwiped;

            GestureRecognizers.Add(swipeLeft);
            GestureRecognizers.Add(swipeRight);
            GestureRecognizers.Add(swipeUp);
            GestureRecognizers.Add(swipeDown);
        }

        /// <summary>
        /// Created as an attached property but read and written through the instance wrapper below.
        /// </summary>
        public static readonly BindableProperty SwipedCommandProperty = BindableProperty.CreateAttached(
            nameof(SwipedCommand),
            typeof(ICommand),
            typeof(CustomContentView),
            null, BindingMode.TwoWay);

        public ICommand SwipedCommand
        {
            get => (ICommand)GetValue(SwipedCommandProperty);
            set => SetValue(SwipedCommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached(
           nameof(CommandParameter),
           typeof(object),
           typeof(CustomContentView),
           null, BindingMode.TwoWay);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        private void OnSwiped(object sender, SwipedEventArgs e)
        {
            if (SwipeToDismiss)
            {
                // Matches by lower-cased enum names, so SwipeDirection.Up pairs with Direction.Up.
                // Setting Visible through SetValueFromRenderer triggers VisiblePropertyChanged and
                // the slide-out before the command runs with CommandParameter.
                if (e.Direction.ToString().ToLower() == this.Direction.ToString().ToLower())
                {
                    ((IElementController)this).SetValueFromRenderer(CustomContentView.VisibleProperty, false);
                    this.SwipedCommand?.Execute(this.CommandParameter);
                }
            }
        }
        #endregion
    }

}
