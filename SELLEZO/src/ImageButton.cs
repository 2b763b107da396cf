/*
 * Turns an Image into a tappable button. A tap gesture runs a short animation that shrinks the
 * image, swaps in the after-click image, restores size and the before-click image, then executes
 * the bound Command with CommandParameter. The before and after images are plain properties set in
 * code or through their change callbacks. When LiquorStoreHeartIconImage is set to "Liquor", the
 * control subscribes to the ChangeSelectstore message and resets its image to an empty heart when
 * that message arrives.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using Xamarin.Forms;


namespace SELLEZO
{
    public class ImageButton : Image
    {
        #region Properties and Commads
        /// <summary>
        /// Hold the image names used before and after a tap; only the IsSourceBeforeclick and
        /// IsSourceAfterclick properties read or write them.
        /// </summary>
        private string _IsSourceBefore;
        private string _IsSourceAfter;

        //This method is used to HamBurger property changed concept
        private static void HamBurgerPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ImageButton)bindable;
            control.IsSourceBeforeclick = newValue.ToString();        }

        static BindableProperty HamBurgertProperty = BindableProperty.Create("IsSourceBeforeclick", typeof(string), typeof(string), "", BindingMode.TwoWay,
                                             propertyChanged: HamBurgerPropertyChanged);

        public string IsSourceBeforeclick
        {
            set { _IsSourceBefore = value; }
            get { return _IsSourceBefore; }
        }


        //This method is used to IsSource property changed concept
        private static void ISsourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ImageButton)bindable;
            control.IsSourceBeforeclick = newValue.ToString();
        }

        static BindableProperty IsSourceAfterProperty = BindableProperty.Create("IsSourceAfterclick", typeof(string), typeof(string), "", BindingMode.TwoWay,
                                             propertyChanged: ISsourcePropertyChanged);

        public string IsSourceAfterclick
        {
            set { _IsSourceAfter = value; }
            get { return _IsSourceAfter; }
        }
        //this bindable property is used to change the liquor store heart icon lable etc when user updates the store id
        public static readonly BindableProperty LiquorStoreHeartIconImageProperty = BindableProperty.Create(
            propertyName: "LiquorStoreHeartIconImage",
            returnType: typeof(string),
            declaringType: typeof(ImageButton),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldVal, newVal) =>
            {


                var control = (ImageButton)bindable;
                // The subscription is made only when the new value is exactly "Liquor". The
                // handler checks again, so after a later change away from "Liquor" a message no
                // longer resets the icon.
                if (control != null && newVal != null && ((string)newVal) == "Liquor")
                {


                    MessagingCenter.Subscribe<string>(control, "ChangeSelectstore", (ChangeSelectstore) =>
                    {
                        if (!string.IsNullOrEmpty(control.LiquorStoreHeartIconImage) && control.LiquorStoreHeartIconImage == "Liquor")
                        {
                            control.Source = "emptyhearticon.png";
                        }

                    });
                }

            });
        public string LiquorStoreHeartIconImage
        {
            get => (string)GetValue(LiquorStoreHeartIconImageProperty);
            set => SetValue(LiquorStoreHeartIconImageProperty, value);
        }
        #endregion

        #region Command
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(ImageButton), null, BindingMode.OneWay);

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(ImageButton), null, BindingMode.OneWay);

        /// <summary>
        /// Each read builds a new Command; Initialize reads it once per call.
        /// </summary>
        ICommand TransitionCommand => new Command(async () =>
        {
            // Anchors near the center, so the image shrinks and grows about its middle.
            AnchorX = 0.48;
            AnchorY = 0.48;
            // Change scale
            await this.ScaleTo(0.8, 50, Easing.Linear);
            Source = IsSourceAfterclick;
            await Task.Delay(50);
            await this.ScaleTo(1, 50, Easing.Linear);
            Source = IsSourceBeforeclick;

            // Command runs only after the animation finishes, and it is skipped when none is
            // bound.
            if (Command != null)
            {
                Command.Execute(CommandParameter);

            }
        });
        #endregion
        public ImageButton()
        {
            Initialize();
        }

        /// <summary>
        /// Called from the constructor. Each further call adds another tap recognizer, so one tap
        /// would run the animation once per call.
        /// </summary>
        public void Initialize()
        {
            GestureRecognizers.Add(new TapGestureRecognizer() { Command = TransitionCommand });
        }

    }
}
