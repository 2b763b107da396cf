/*
 * The four directions plus None; string conversion goes through DirectionConvertor.
 */
using System.ComponentModel;

namespace SELLEZO.Controls
{
    [TypeConverter(typeof(DirectionConvertor))]
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
        None
    }
}
