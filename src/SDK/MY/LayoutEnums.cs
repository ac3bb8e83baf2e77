/*
 * Declares two enums: a three-way direction and a line orientation.
 */
namespace MY
{
    public enum Direction
    {
        Center = 0,
        leftToRingh = 1,
        rightToLeft = 2,
    }

    public enum LineType
    {
        horizontal = 0,
        vertical = 1,
    }
}
