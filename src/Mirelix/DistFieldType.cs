/*
 * Three distance field kinds, EDT, MDT and CDT, valued 0 to 2.
 */
namespace Mirelix
{
    public enum DistFieldType { EDT, MDT, CDT }
}
