/*
 * Holds sign-up form input for binding: email, phone, names, zip code, birth date, password, PIN
 * and an alcohol-promo opt-in. Each setter stores the value and calls NotifyPropertyChanged with
 * the property name as a string literal, so bound views refresh on every assignment, even when the
 * value is unchanged. Nothing here validates or normalizes input, so values are kept exactly as
 * entered.
 */
using Xamarin.Forms;


using SELLEZO.Services;
using SELLEZO.Helpers;

namespace SELLEZO.Models.Enrollment
{
    public class EnrollmentUserInfo : ObservableObject
    {

        private string _email;
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                // The literal must match the property name. Renaming a property without updating
                // its literal stops bound views from seeing changes to it.
                NotifyPropertyChanged("Email");
            }
        }

        private string _phone;
        public string Phone
        {
            get { return _phone; }
            set
            {
                _phone = value;
                NotifyPropertyChanged("Phone");
            }
        }


        private string _firstName;
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyPropertyChanged("FirstName");
            }
        }


        private string _lastName;
        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                NotifyPropertyChanged("LastName");
            }
        }


        /// <summary>
        /// The zip code is kept as text, so leading zeros survive, and no length or format is
        /// checked.
        /// </summary>
        private string _zipCode;
        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                _zipCode = value;
                NotifyPropertyChanged("ZipCode");
            }
        }


        /// <summary>
        /// The birth date stays a string, and no parsing or age check happens here.
        /// </summary>
        private string _dob;
        public string DOB
        {
            get { return _dob; }
            set
            {
                _dob = value;
                NotifyPropertyChanged("DOB");
            }
        }


        /// <summary>
        /// The opt-in is false until it is set.
        /// </summary>
        private bool _alcoholPromoOptInStatus;
        public bool AlcoholPromoOptInStatus
        {
            get { return _alcoholPromoOptInStatus; }
            set
            {
                _alcoholPromoOptInStatus = value;
                NotifyPropertyChanged("AlcoholPromoOptInStatus");
            }
        }


        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }


        private string _pin;
        public string Pin
        {
            get { return _pin; }
            set
            {
                _pin = value;
                NotifyPropertyChanged("Pin");
            }
        }
    }
}
