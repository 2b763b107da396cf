/*
 * Password help label state: none, success or error; None is the default.
 */
namespace SELLEZO.Enums
{
    public enum PasswordHelpLabelEnum
    {
        None,
        Success,
        Error
    }
}
