/*
 * Lists target score lengths from OpenEnd at 0 to Epic at 5.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MultiplayerTargetScoreType
    {
        OpenEnd = 0,
        Short = 1,
        Medium = 2,
        Long = 3,
        Huge = 4,
        Epic = 5,
    }
}
