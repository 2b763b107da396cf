/*
 * Models one mystery-bonus wallet entry for binding: identifiers, coupon codes and dates,
 * messages, terms, a template name and three redemption indicators. Each setter stores the value
 * and raises a notification named with nameof, so renaming a property keeps its notification
 * correct. No setter compares old and new values, so assigning the same value still notifies. No
 * member is derived from another.
 */
using SELLEZO.Helpers;
using SELLEZO.Views;
using Xamarin.Forms;

using SELLEZO.Localization;

namespace SELLEZO.Models.MVVMModels
{
    public class WalletMysteryBonus : NotifyPropertyChange
    {
        /// <summary>
        /// This is free text kept exactly as assigned, and no formatting is applied here.
        /// </summary>
        string _stringValidityClause;
        /// <summary>
        /// HasBeenRedeemed, IsRedeemed and the string POS_HasBeenRedeemed are independent, so
        /// setting one leaves the other two unchanged.
        /// </summary>
        bool _hasBeenRedeemed;
        string _mysteryBonusId;
        string _Cpn_Prnt_CD;
        string _POS_Msg_Num;
        /// <summary>
        /// Both coupon dates are raw strings. Nothing here parses them, orders them or checks them
        /// for expiry.
        /// </summary>
        string _Cpn_Bgn_Dt;
        string _Cpn_Exp_Dt;
        string _Cpn_Rdm_Cd;
        string _Promo_Desc;
        string _Print_Msg;
        string _Cpn_Brcd;
        string _Trms_Cndtn;
        bool _IsRedeemed;
        string _MBO_Template;
        string _POS_HasBeenRedeemed;

        public string StringValidityClause
        { get => _stringValidityClause;
            set
            {
                _stringValidityClause = value;
                NotifyPropertyChanged(nameof(StringValidityClause));
            }
        }
        public bool HasBeenRedeemed
        {
            get => _hasBeenRedeemed;
            set
            {
                _hasBeenRedeemed = value;
                NotifyPropertyChanged(nameof(HasBeenRedeemed));
            }
        }
        public string MysteryBonusId
        {
            get => _mysteryBonusId;
            set
            {
                _mysteryBonusId = value;
                NotifyPropertyChanged(nameof(MysteryBonusId));
            }
        }
        public string Cpn_Prnt_CD
        {
            get => _Cpn_Prnt_CD;
            set
            {
                _Cpn_Prnt_CD = value;
                NotifyPropertyChanged(nameof(Cpn_Prnt_CD));
            }
        }
        public string POS_Msg_Num
        {
            get => _POS_Msg_Num;
            set
            {
                _POS_Msg_Num = value;
                NotifyPropertyChanged(nameof(POS_Msg_Num));
            }
        }
        public string Cpn_Bgn_Dt
        {
            get => _Cpn_Bgn_Dt;
            set
            {
                _Cpn_Bgn_Dt = value;
                NotifyPropertyChanged(nameof(Cpn_Bgn_Dt));
            }
        }
        public string Cpn_Exp_Dt
        {
            get => _Cpn_Exp_Dt;
            set
            {
                _Cpn_Exp_Dt = value;
                NotifyPropertyChanged(nameof(Cpn_Exp_Dt));
            }
        }
        public string Cpn_Rdm_Cd
        {
            get => _Cpn_Rdm_Cd;
            set
            {
                _Cpn_Rdm_Cd = value;
                NotifyPropertyChanged(nameof(Cpn_Rdm_Cd));
            }
        }
        public string Promo_Desc
        {
            get => _Promo_Desc;
            set
            {
                _Promo_Desc = value;
                NotifyPropertyChanged(nameof(Promo_Desc));
            }
        }
        public string Print_Msg
        {
            get => _Print_Msg;
            set
            {
                _Print_Msg = value;
                NotifyPropertyChanged(nameof(Print_Msg));
            }
        }
        public string Cpn_Brcd
        {
            get => _Cpn_Brcd;
            set
            {
                _Cpn_Brcd = value;
                NotifyPropertyChanged(nameof(Cpn_Brcd));
            }
        }
        public string Trms_Cndtn
        {
            get => _Trms_Cndtn;
            set
            {
                _Trms_Cndtn = value;
                NotifyPropertyChanged(nameof(Trms_Cndtn));
            }
        }
        public bool IsRedeemed
        {
            get => _IsRedeemed;
            set
            {
                _IsRedeemed = value;
                NotifyPropertyChanged(nameof(IsRedeemed));
            }
        }
        public string MBO_Template
        {
            get => _MBO_Template;
            set
            {
                _MBO_Template = value;
                NotifyPropertyChanged(nameof(MBO_Template));
            }
        }
        /// <summary>
        /// This indicator is a string, unlike the two bool flags, so it keeps any text value as
        /// given.
        /// </summary>
        public string POS_HasBeenRedeemed
        {
            get => _POS_HasBeenRedeemed;
            set
            {
                _POS_HasBeenRedeemed = value;
                NotifyPropertyChanged(nameof(POS_HasBeenRedeemed));
            }
        }
    }
}
