/*
 * Each physics step moves the object forward by Speed and scrolls TrailMaterial's texture x offset
 * by TrailSpeed, so both rates are per fixed step, not per second.
 */
using UnityEngine;
using Retro.ThirdPersonCharacter;


namespace Retro.UFOCharacter
{
	public class TankAlwaysForward : MonoBehaviour
	{
		public Material TrailMaterial;
		public float Speed;
		public float TrailSpeed;

		private void FixedUpdate()
		{
			this.transform.position += this.transform.forward * this.Speed;
			this.TrailMaterial.mainTextureOffset = new Vector2(this.TrailMaterial.mainTextureOffset.x + this.TrailSpeed, this.TrailMaterial.mainTextureOffset.y);
		}
	}
}
