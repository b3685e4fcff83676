/*
 * Declares seasonal event types, with DEFAULT at 0 and events from 100, and a SeasonalEvents class
 * with no members.
 */
using UnityEngine;

namespace TerraScape.Configs
{
    public enum SeasonalEventType
    {
        DEFAULT = 0,
        christmas = 100,
        easter = 101,
        halloween = 102,
    }

    public class SeasonalEvents
    {
        
    }
}
