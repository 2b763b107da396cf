/*
 * Marks a product as Generic or Known; Generic is the zero default.
 */
namespace SELLEZO.Enums
{
    public enum ProductType
    {
        Generic,
        Known
    }
}
