/*
 * Fires on Space: plays the attached Animation and spawns ProjectilePrefab at Nozzle, ignoring
 * presses while that animation is still playing, which limits the fire rate.
 */
using UnityEngine;

namespace Retro.ThirdPersonCharacter
{
	public class TankWeaponController : MonoBehaviour
	{
		public TankProjectile ProjectilePrefab;
		public Transform Nozzle;
		private Animation _animation;

		private void Awake()
		{
			_animation = GetComponent<Animation>();
		}
		
		// Update is called once per frame
		void Update()
		{
			if (!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
			{
				_animation.Play();
				Instantiate(ProjectilePrefab, this.Nozzle.position, this.Nozzle.rotation);
			}
		}
	}
}
