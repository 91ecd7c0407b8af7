// Stand-in for the GUI kit's popups, transitions and animated buttons: OpenPopup2 shows popupPrefab itself under
// m_canvas, Close2 hides it, PerformTransition loads its scene, AnimatedButton has onClick.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class PopupOpener : MonoBehaviour
{
	public GameObject popupPrefab;
	public Canvas m_canvas;

	public void OpenPopup2()
	{
		popupPrefab.transform.SetParent(m_canvas.transform, false);
		popupPrefab.SetActive(true);
	}
}

public class PlayPopupOpener : PopupOpener
{
}

public class Popup : MonoBehaviour
{
	public void Close2()
	{
		gameObject.SetActive(false);
	}
}

public class PlayPopup : Popup
{
}

public class SceneTransition : MonoBehaviour
{
	public string scene;
	public float duration = 1.0f;
	public Color color;

	public void PerformTransition()
	{
		Debug.Log("[transition] " + scene);
		SceneManager.LoadScene(scene);
	}
}

public class AnimatedButton : MonoBehaviour
{
	public class ButtonClickedEvent : UnityEvent { }
	public ButtonClickedEvent onClick = new ButtonClickedEvent();
}
