/*
 * Lists six colour blend modes, valued 0 for Normal through 5 for Overlay.
 */
namespace Mirelix
{
    public enum BlendMode
    {
        Normal,
        Darken,
        Muliplie,
        Lighten,
        Screen,
        Overlay,
    }
}
