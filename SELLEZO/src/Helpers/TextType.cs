/*
 * Lists twelve kinds of text input, from email and phone to passwords, zip and address.
 */
namespace SELLEZO.Helpers
{
    public enum TextType
    {
        Email,
        Phone,
        EmailPhone,
        Text,
        Password,
        NewPassword,
        ConfirmPassword,
        Zip,
        Verification,
        Picker,
        AlphaNumeric,
        Address
    }
}
