/*
 * Keeps the app's tutorial and intro flags in step with a customer record stored as JSON in
 * ApplicationSettings.EnrollmentCustomerInfo. SetTutorialEnabled copies four flags from that
 * record into separate settings, and four of the Show methods read those settings back. The Save
 * methods write a new value into the JSON record only, so a saved change reaches those Show
 * methods once SetTutorialEnabled runs again. The search tooltip state is held apart, in a private
 * property filled from the app info database.
 */
using System;
using Newtonsoft.Json;
using SELLEZO.Data;
using SELLEZO.Models;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Settings;

namespace SELLEZO.Helpers
{
    public class AppInfoHelper
    {
        /// <summary>
        /// Lazy creates the single instance on the first read of Instance. Its default thread-safe
        /// mode means concurrent first reads still build only one object.
        /// </summary>
        static readonly Lazy<AppInfoHelper> _instanceHolder =
            new Lazy<AppInfoHelper>(() => new AppInfoHelper());

        public static AppInfoHelper Instance
        {
            get { return _instanceHolder.Value; }
        }

        /// <summary>
        /// Stays false until SetSSLSearchTooltipVisibility has run, so ShowSSLSearchTooltip returns
        /// false before that call.
        /// </summary>
        private bool IsSSLSearchTooltipVisible { get; set; }

        /// <summary>
        /// Only a stored record that parses to an object with a Customer copies its values. An
        /// empty setting, a null parse result, or a missing Customer turns all four flags off. A
        /// non-empty string that is not valid JSON makes DeserializeObject throw, and this method
        /// does not catch it.
        /// </summary>
        public void SetTutorialEnabled()
        {
            if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerData = JsonConvert.DeserializeObject<GetCustomerResponseV3>(
                    ApplicationSettings.EnrollmentCustomerInfo);

                if (customerData != null && customerData.Customer != null)
				{
					ApplicationSettings.ShoppingListTutorialEnabled = customerData.Customer.ShoppingListTutorialEnabled;
					ApplicationSettings.SavingsTutorialEnabled = customerData.Customer.SavingsTutorialEnabled;
					ApplicationSettings.RewardsTutorialEnabled = customerData.Customer.RewardsTutorialEnabled;
                    ApplicationSettings.BoostersIntroEnabled = customerData.Customer.BoostersIntroEnabled;
                }

                else
				{
					ApplicationSettings.ShoppingListTutorialEnabled = false;
					ApplicationSettings.SavingsTutorialEnabled = false;
					ApplicationSettings.RewardsTutorialEnabled = false;
                    ApplicationSettings.BoostersIntroEnabled = false;
                }
            }

            else
			{
                ApplicationSettings.ShoppingListTutorialEnabled = false;
                ApplicationSettings.SavingsTutorialEnabled = false;
                ApplicationSettings.RewardsTutorialEnabled = false;
                ApplicationSettings.BoostersIntroEnabled = false;
            }
        }

        public void SetSSLSearchTooltipVisibility()
        {
            // Result blocks the calling thread until the database read finishes.
            var appInfo = AppInfoDatabase.GetAllAppInfoAsync().Result;

            // A missing app info row gives true, so the tooltip shows by default. Only a stored
            // false hides it.
            IsSSLSearchTooltipVisible = appInfo?.ShowSSLSearchTooltip ?? true;
        }

        public bool ShowSSLTutorial()
		{
			return ApplicationSettings.ShoppingListTutorialEnabled;
		}

		public bool ShowSavingsTutorial()
		{
			return ApplicationSettings.SavingsTutorialEnabled;
		}

		public bool ShowRewardsTutorial()
		{
			return ApplicationSettings.RewardsTutorialEnabled;
		}

        public bool ShowRewardsBoosterHelpCard()
		{
			return ApplicationSettings.BoostersIntroEnabled;
		}

        public bool ShowRewardsActivateBoosterBanner()
		{
			// Reads RewardsActivateBooster, a setting that nothing in this class writes.
			return ApplicationSettings.RewardsActivateBooster;
		}

        public bool ShowSSLSearchTooltip()
        {
            return IsSSLSearchTooltipVisible;
        }

        /// <summary>
        /// Round-trips the stored record: it parses the record, changes one flag, and serializes
        /// the whole object back. An empty setting, or a record without a Customer, leaves
        /// everything untouched. During parsing, NullValueHandling.Ignore skips null JSON values so
        /// model defaults remain. MissingMemberHandling.Ignore keeps JSON fields the model lacks
        /// from raising an error.
        /// </summary>
        public void SaveShoppingListTutorial(bool isEnabled)
		{
			var jsonConverterSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
			{
				GetCustomerResponseV3 customerData = JsonConvert.
					DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, jsonConverterSettings);
				if (customerData != null && customerData.Customer != null)
				{
					customerData.Customer.ShoppingListTutorialEnabled = isEnabled;
					ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(customerData);
				}
			}
		}

		/// <summary>
		/// Same round trip as SaveShoppingListTutorial, changing SavingsTutorialEnabled instead.
		/// </summary>
		public void SaveSavingsTutorial(bool isEnabled)
		{
			var jsonConverterSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
			{
				GetCustomerResponseV3 customerData = JsonConvert.
					DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, jsonConverterSettings);
				if (customerData != null && customerData.Customer != null)
				{
					customerData.Customer.SavingsTutorialEnabled = isEnabled;
					ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(customerData);
				}
			}
		}

		/// <summary>
		/// Same round trip as SaveShoppingListTutorial, changing RewardsTutorialEnabled instead.
		/// </summary>
		public void SaveRewardsTutorial(bool isEnabled)
		{
			var jsonConverterSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
			{
				GetCustomerResponseV3 customerData = JsonConvert.
					DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, jsonConverterSettings);
				if (customerData != null && customerData.Customer != null)
				{
					customerData.Customer.RewardsTutorialEnabled = isEnabled;
					ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(customerData);
				}
			}
		}

        /// <summary>
        /// Same round trip as SaveShoppingListTutorial, changing BoostersIntroEnabled instead.
        /// </summary>
        public void SaveBoostersIntroEnabled(bool isEnabled)
		{
			var jsonConverterSettings = new JsonSerializerSettings
			{
				NullValueHandling = NullValueHandling.Ignore,
				MissingMemberHandling = MissingMemberHandling.Ignore
			};

			if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
			{
				GetCustomerResponseV3 customerData = JsonConvert.
					DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, jsonConverterSettings);
				if (customerData != null && customerData.Customer != null)
				{
					customerData.Customer.BoostersIntroEnabled = isEnabled;
					ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(customerData);
				}
			}
		}
	}
}
