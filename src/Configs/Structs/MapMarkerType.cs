/*
 * Lists marker types, with Range1 to Range4 at 2 to 5 and Ping and Remove set apart at 99 and 999.
 */
namespace TerraScape.Configs
{
    public enum MapMarkerType
    {
        NONE = 0,
        Simple = 1,
        Range1 = 2,
        Range2 = 3,
        Range3 = 4,
        Range4 = 5,
        Ping = 99,
        Remove = 999
    }
}
