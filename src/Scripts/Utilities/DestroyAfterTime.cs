/*
 * Destroys its game object lifeTime seconds after SetLifeTime is called; the serialized value
 * alone schedules nothing.
 */
using UnityEngine;

namespace TerraScape.Utilities
{
    public class DestroyAfterTime : MonoBehaviour
    {
        [SerializeField]
        private float lifeTime;

        public float LifeTime => lifeTime;

        public void SetLifeTime(float lifeTime)
        {
            this.lifeTime = lifeTime;
            Destroy(gameObject, lifeTime);
        }
    }
}
