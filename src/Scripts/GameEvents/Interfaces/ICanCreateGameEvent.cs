/*
 * Declares one parameterless yes-or-no check, CanCreate, for implementers to answer.
 */
namespace TerraScape.GameEvents
{
    public interface ICanCreateGameEvent
    {
        public bool CanCreate();
    }
}
