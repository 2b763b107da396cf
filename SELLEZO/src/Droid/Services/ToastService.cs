/*
 * Shows custom Android toasts and also reads some stored app settings. Every toast method first
 * checks that MainActivity.Instance is not finishing and that the global ToastChecking flag is on.
 * It then builds a LinearLayout in code, as wide as the screen minus 100 pixels, and shows it at
 * the bottom raised by 65 pixels. LongAlert and ShortAlert go through ShowToast, which uses a
 * rounded translucent black box; GreenToast and RedToast add a border drawable and an icon looked
 * up by name. Failures are passed to ErrorHelper.LoggingError instead of being thrown.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Threading.Tasks;
using SELLEZO.Data;
using SELLEZO.Droid.Services;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using Activity = Android.App.Activity;
using Color = Android.Graphics.Color;
using ToastLength = Android.Widget.ToastLength;
using View = Android.Views.View;
using TextAlignment = Android.Views.TextAlignment;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Dependency(typeof(ToastService))]
namespace SELLEZO.Droid.Services
{
	public class ToastService : IToastService
	{
		public void LongAlert(string message)
		{
			try
			{
				// If MainActivity.Instance is not set, this line throws, and the exception is
				// logged by the catch below rather than reaching the caller.
				if (!MainActivity.Instance.IsFinishing && SELLEZO.Constants.HTTPStrings.Global.ToastChecking)
				{
					ShowToast(message, ToastLength.Long);
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error", "", "", "LongAlert");
			}
		}

		public void ShortAlert(string message)
		{
			try
			{
				if (!MainActivity.Instance.IsFinishing && SELLEZO.Constants.HTTPStrings.Global.ToastChecking)
				{
					ShowToast(message, ToastLength.Short);
				}
			}
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error", "", "", "ShortAlert");
			}
		}

		private void ShowToast(string message, ToastLength delay)
		{
			try
                {
			if (!MainActivity.Instance.IsFinishing && SELLEZO.Constants.HTTPStrings.Global.ToastChecking)
			{
			
				// On a screen 1080 pixels wide this gives 980, and the text view is later set to
				// 960, leaving 20 pixels of box around it.
				var width = Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 100;  // Set Custom Width For Toast Recatngle Box
				// The height follows the text, so longer messages get a taller box.
				var height = LinearLayout.LayoutParams.WrapContent; // Set Custom Height For Toast Recatngle Box

				var centerLayout = new LinearLayout(Android.App.Application.Context);
				// Each GetBackgroundWithRadius call returns a new drawable, so the layout and the
				// text view do not share one.
				centerLayout.SetBackground(GetBackgroundWithRadius());
				LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(width, height);
				centerLayout.LayoutParameters = layoutParams;

				///  Creating Dynamic Text Vieww
				var text = new TextView(Android.App.Application.Context);
				text.Text = message;
				text.TextAlignment = TextAlignment.Center;
				text.Gravity = GravityFlags.Center;
				text.SetMinHeight(40);
				// At most four lines are shown, and longer text is cut off, so the box stops
				// growing at that height.
				text.SetMaxLines(4);
				text.SetPadding(10, 10, 10, 10);
				text.SetWidth(Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 120);
				text.SetBackground(GetBackgroundWithRadius());
				text.SetTextColor(Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
				// TextView.TextSize is in scaled pixels, so the size follows the user's font
				// scale.
				text.TextSize = 16;
				text.SetMaxLines(4);
				centerLayout.AddView(text);


				var toast = new Toast(Android.App.Application.Context);
				toast.Duration = delay;
				// Bottom gravity with a y offset of 65 pixels lifts the toast above the bottom
				// edge.
				toast.SetGravity(GravityFlags.Bottom, 0, 65);
				toast.View = centerLayout;
				toast.Show();
			}
                }
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error", "", "", "ShowToast");
			}
		}

		/// <summary>
		/// The radii array holds an x and a y radius for each of the four corners, so all corners
		/// get 20 pixels; black at alpha 130 of 255 is about 51 percent opaque.
		/// </summary>
		private Drawable GetBackgroundWithRadius()
		{
			var shape = new GradientDrawable();
			shape.SetCornerRadii(new float[] { 20, 20, 20, 20, 20, 20, 20, 20 });
			shape.SetColor(ColorStateList.ValueOf(Android.Graphics.Color.Black).WithAlpha(130));
			return shape;
		}

		/// <summary>
		/// Copies the two stored flags into ApplicationSettings. A missing settings record leaves
		/// both flags unchanged, and a null flag inside a record becomes false.
		/// </summary>
		public async Task ReadAppUpdateSettings()
		{
			try
			{
				var updateSettings = await SaveAppUpdateSettings.GetAppUpdateSettingsAsync();
				if (updateSettings != null)
				{
					ApplicationSettings.IsSMSVerificationCodeValidated = updateSettings?.LocalSMSVerificationCodeValidationSettings ?? false;
					ApplicationSettings.IsUserSetPasswordPIN = updateSettings?.LocalUserSetPasswordPINSettings ?? false;
				}

			}
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "", "", "", "ReadAppUpdateSettings");

			}
		}

		/// <summary>
		/// Returns true when the stored API token is null or empty and false when one is present; a
		/// failure while fetching also returns false.
		/// </summary>
		public async Task<bool> IsTokenExits()
		{
			try
			{
				var apiToken = await SaveAuthAPIToken.FetchAPIToken();
				if (string.IsNullOrEmpty(apiToken))
				{
					return true;
				}
				return false;

			}
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "", "", "", "IsTokenExits");
				return false;
			}
			
		}

		/// <summary>
		/// The delay is only compared with 2: exactly 2, the default, gives a short toast, and any
		/// other value, such as 3.5, gives a long one.
		/// </summary>
		public void GreenToast(string message, double delay = 2)
		{
			try
			{
				if (!MainActivity.Instance.IsFinishing && SELLEZO.Constants.HTTPStrings.Global.ToastChecking)
				{
					var width = Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 100;  // Set Custom Width For Toast Recatngle Box

                    var centerLayout = new LinearLayout(Android.App.Application.Context);
                    LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.WrapContent);
                    centerLayout.LayoutParameters = layoutParams;
                    // Centers the icon and the text vertically against each other in the
                    // horizontal row.
                    centerLayout.SetVerticalGravity(GravityFlags.CenterVertical);
					// Drawable IDs are found by field name through reflection; if the name is
					// missing, GetField returns null, the call throws and the catch logs it.
					int resourceIdToast = (int)typeof(Resource.Drawable).GetField("ToastGreenBorder").GetValue(null);

                    centerLayout.SetBackgroundResource(resourceIdToast);
                    centerLayout.SetElevation(5);

                    int resourceId = (int)typeof(Resource.Drawable).GetField("GreenAdd").GetValue(null);
		            var imm = new ImageView(Android.App.Application.Context);
					imm.SetImageResource(resourceId);
					imm.SetMaxHeight(20);
					imm.SetMaxWidth(20);
					imm.SetPadding(10, 10, 10, 10);
                    centerLayout.AddView(imm);

                    var text = new TextView(Android.App.Application.Context);
                    text.Text = message;
                    text.SetBackgroundColor(Color.ParseColor("#e3f5e6"));
                    text.SetMaxLines(4);
                    text.SetTextColor(ColorStateList.ValueOf(Color.Black));
                    text.TextSize = 16;
                    text.SetWidth(Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 120);
                    text.TextAlignment = TextAlignment.Center;
                    centerLayout.AddView(text);

					var toast = new Toast(Android.App.Application.Context);
                    toast.Duration = delay == 2 ? ToastLength.Short : ToastLength.Long;
                    toast.SetGravity(GravityFlags.Bottom, 0, 65);
					toast.View = centerLayout;
					toast.Show();
				}
            }
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error", "", "", "GreenToast");
			}
		}

		/// <summary>
		/// Same layout as GreenToast but with the red border, the error icon and a light red text
		/// fill; the delay follows the same rule.
		/// </summary>
		public void RedToast(string message, double delay = 2)
		{
			try
			{
				if (!MainActivity.Instance.IsFinishing && SELLEZO.Constants.HTTPStrings.Global.ToastChecking)
				{
					var width = Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 100;  // Set Custom Width For Toast Recatngle Box

                    var centerLayout = new LinearLayout(Android.App.Application.Context);
                    LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.WrapContent);
                    centerLayout.LayoutParameters = layoutParams;
                    centerLayout.SetVerticalGravity(GravityFlags.CenterVertical);
					int resourceIdToast = (int)typeof(Resource.Drawable).GetField("ToastRedBorder").GetValue(null);

                    centerLayout.SetBackgroundResource(resourceIdToast);
					centerLayout.SetElevation(5);

					int resourceId = (int)typeof(Resource.Drawable).GetField("RedError").GetValue(null);
					var imm = new ImageView(Android.App.Application.Context);
					imm.SetImageResource(resourceId);
					imm.SetMaxHeight(20);
					imm.SetMaxWidth(20);
					imm.SetPadding(10, 10, 10, 10);
					centerLayout.AddView(imm);

                    var text = new TextView(Android.App.Application.Context);
                    text.Text = message;
                    text.SetBackgroundColor(Color.ParseColor("#ffdfdd"));
                    text.SetMaxLines(4);
                    text.SetTextColor(ColorStateList.ValueOf(Color.Black));
                    text.TextSize = 16;
                    text.SetWidth(Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels - 120);
                    text.TextAlignment = TextAlignment.Center;
                    centerLayout.AddView(text);

                    var toast = new Toast(Android.App.Application.Context);
                    toast.Duration = delay == 2 ? ToastLength.Short : ToastLength.Long;
                    toast.SetGravity(GravityFlags.Bottom, 0, 65);
					toast.View = centerLayout;
					toast.Show();
				}
            }
			catch (System.Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error", "", "", "RedToast");
			}
		}
	}
}
