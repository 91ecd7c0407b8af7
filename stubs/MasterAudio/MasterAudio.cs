// Stand-in for Master Audio (DarkTonic.MasterAudio): there is no audio device, so each call prints what would sound.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		public static void PlaySound(string sType) => Debug.Log("[sound] " + sType);
		public static void StopBus(string busName) => Debug.Log("[sound] stop bus " + busName);
	}
}
