/*
 * Sidesteps the object by TranslateDistance along its right axis, positive on A and negative on D,
 * once per key press. When TrailTranslationEnabled is set, every TrailRenderer_Base in its
 * children is shifted by the same offset.
 */
namespace Retro.UFOCharacter
{
	using Retro.ThirdPersonCharacter;
	using PigeonCoopToolkit.Effects.Trails;
	using UnityEngine;

	public class TankTranslator : MonoBehaviour
	{
		public float TranslateDistance;
		public bool TrailTranslationEnabled;

		private void Update()
		{
			Vector3 frameTranslate = Vector3.zero;
			// If both keys go down in the same frame, A wins.
			if (Input.GetKeyDown(KeyCode.A))
			{
				frameTranslate = this.transform.right * this.TranslateDistance;
			}
			else if (Input.GetKeyDown(KeyCode.D))
			{
				frameTranslate = this.transform.right * -this.TranslateDistance;
			}
			if (frameTranslate != Vector3.zero)
			{
				this.transform.Translate(frameTranslate);
				if (this.TrailTranslationEnabled)
				{
					TrailRenderer_Base[] trails = this.GetComponentsInChildren<TrailRenderer_Base>();
					foreach (TrailRenderer_Base t in trails)
					{
						t.Translate(frameTranslate);
					}
				}
			}
		}

	}
}
