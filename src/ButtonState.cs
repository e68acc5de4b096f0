/*
 * Internal two-value enum: None is 0 and Hovered is 1.
 */
namespace AlleLix.ControlCollection
{
    internal enum ButtonState
    {
        None = 0,
        Hovered = 1
    }
}
