/*
 * Defines four named states: None, Active, Completed and Failed.
 */
namespace TerraScape.GameEvents
{
    public enum GameEventState
    {
        None,
        Active,
        Completed,
        Failed
    }
}
