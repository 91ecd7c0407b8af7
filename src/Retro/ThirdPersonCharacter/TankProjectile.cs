/*
 * Moves a projectile along its own forward axis at Speed units per second and destroys it Lifetime
 * seconds after Start.
 */
using UnityEngine;

namespace Retro.ThirdPersonCharacter
{
	public class TankProjectile : MonoBehaviour
	{
		public float Speed;
		public float Lifetime;
		void Start()
		{
			this.Invoke("DestroySelf", this.Lifetime);
		}

		private void DestroySelf()
		{
			Destroy(this.gameObject);
		}

		void Update()
		{
			this.transform.position += this.transform.forward * (this.Speed * Time.deltaTime);
		}
	}
}
