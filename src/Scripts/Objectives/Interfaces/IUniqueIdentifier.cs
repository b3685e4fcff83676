/*
 * Requires implementers to expose a string ID that can be read and set.
 */
namespace TerraScape.Objectives
{
    public interface IUniqueIdentifier
    {
        public string ID { get; set; }
    }
}
