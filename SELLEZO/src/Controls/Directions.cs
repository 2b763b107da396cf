/*
 * A three-state vertical direction, internal because it has no access modifier.
 */
namespace SELLEZO.Controls
{
    enum Directions
    {
        up, none, down
    };
}
