// Stand-in for the mobile movie player plug-in: there is no video device, so Play prints.
using UnityEngine;

public class MobileMoviePlayer : MonoBehaviour
{
	public string path;

	public void Play()
	{
		Debug.Log("[movie] playing " + path);
	}
}
