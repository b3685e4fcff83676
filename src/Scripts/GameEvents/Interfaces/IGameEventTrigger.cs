/*
 * Implementers are handed a GameEvent through Initialize and answer two boolean checks.
 */
namespace TerraScape.GameEvents
{
    public interface IGameEventTrigger
    {
        public void Initialize(GameEvent gameEvent);

        public bool CanTrigger();

        public bool CanComplete();
    }
}
