/*
 * Names two target kinds, with Sprite valued 0 and Font valued 1.
 */
namespace Mirelix
{
    public enum FaceTarget { Sprite, Font }
}
