/*
 * Startup scene script: after a 2.5 second wait it calls GooglePlayGame.Instance.Login, then
 * transition.PerformTransition.
 */
using UnityEngine;
using System.Collections;

public class CIManager : MonoBehaviour {
	
	public AndroidPluginManager apm;
	public SceneTransition transition;

	// Use this for initialization
	private void Start () {
		StartCoroutine(LoadScene("HomeScenePortrait"));
	}
	
	private IEnumerator LoadScene(string sceneName) {
		yield return new WaitForSeconds(2.5f);
		GooglePlayGame.Instance.Login();
		transition.PerformTransition();
	}
}
