/*
 * Models a bindable wallet summary whose setters turn null or empty input into a default: "0" for
 * point counts and "0.00" for savings amounts. Every set raises a change notification. Savings
 * getters add a "$" prefix, and the expiry strings come from DateTime.Now rather than from stored
 * data.
 */
namespace SELLEZO.Models.MVVMModels
{
    using System;
    using SELLEZO.Helpers;
    using Xamarin.Forms;

    public class WalletPoints : NotifyPropertyChange
    {
        private string _totalPoints = "0";
        public string TotalPoints
        {
            get => _totalPoints;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _totalPoints = "0";
                }
                else
                {
                    _totalPoints = value;
                }
                NotifyPropertyChanged("TotalPoints");
            }
        }

        private string _savingsStore = "0.00";
        public string SavingsStore
        {
            // The getter adds "$", so the setter expects a bare amount. For example, "12.50" reads
            // back as "$12.50", and writing that read value back gives "$$12.50".
            get { return "$" + _savingsStore; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _savingsStore = "0.00";
                }
                else
                {
                    _savingsStore = value;
                }
                NotifyPropertyChanged("SavingsStore");
            }
        }

        private string _savingsCPG = "0.00";
        public string SavingsCPG
        {
            // SavingsCPG follows the same prefix rule as SavingsStore.
            get { return "$" + _savingsCPG; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _savingsCPG = "0.00";
                }
                else
                {
                    _savingsCPG = value;
                }
                NotifyPropertyChanged("SavingsCPG");
            }
        }

        public string SavingsStoreExpiry
        {
            // This is rebuilt on every read from next year's number. Substring(2, 2) keeps the
            // last two digits of the four-digit year, so the value rolls over at New Year without
            // any set.
            get { return "12/31/" + DateTime.Now.AddYears(1).Year.ToString().Substring(2, 2); }
        }

        public string SavingsCPGExpiry
        {
            get { return "12/31/" + DateTime.Now.AddYears(1).Year.ToString().Substring(2, 2); }
        }

        private string _expiringPoints = "0";
        public string ExpiringPoints
        {
            get { return _expiringPoints; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _expiringPoints = "0";
                }
                else
                {
                    _expiringPoints = value;
                }
                NotifyPropertyChanged("ExpiringPoints");
            }
        }

        /// <summary>
        /// Unlike the other fields, this has no default, so it stays null until its first set.
        /// </summary>
        private string _pointsExpiryDate;
        public string PointsExpiryDate
        {
            get { return _pointsExpiryDate; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // Empty input becomes December 31 of next year, written with the full
                    // four-digit year, not the two digits used above. The value is fixed at the
                    // time of the set rather than recomputed on each read.
                    _pointsExpiryDate = "12/31/" + DateTime.Now.AddYears(1).Year.ToString();
                }
                else
                {
                    _pointsExpiryDate = value;
                }
                NotifyPropertyChanged("PointsExpiryDate");
            }
        }
    }
}
