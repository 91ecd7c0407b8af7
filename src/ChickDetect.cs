/*
 * Moves a chick along negative world z each frame and handles a miss when it reaches the camera
 * orbit. The first chick whose local z falls to the orbit's z while isKill is false stops
 * everything and sets isKill, so no other chick repeats this. It then removes the other chicks
 * sharing its noteCount, plays the miss tween and sound, and half a second later kills the penguin
 * on its groundIndex lane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class ChickDetect : MonoBehaviour {

	public string playSoundfileName;
	public float speed;
	public bool isFinish;
	public GameManager gameManager;
	public int groundIndex;
	public int noteCount;
	public bool isSame;
	
	private int attackHash = Animator.StringToHash("attack");
	private int idleHash = Animator.StringToHash("idle");
	private int moveHash = Animator.StringToHash("move");

	// Update is called once per frame
	void Update () {
		transform.Translate(0, 0, -speed * Time.deltaTime, Space.World);
		
		if(gameManager.cameraOrbit.transform.localPosition.z >= this.transform.localPosition.z && !gameManager.isKill) {
			gameManager.StopAllObject();
			gameManager.LateMissCameraMove();
			gameManager.isKill = true;
			
			for(int i = 0; i < gameManager.chickList.Count; i++) {
				var childChick = gameManager.chickList[i];
				if(noteCount == childChick.GetComponent<ChickDetect>().noteCount && !transform.Equals(childChick.transform)) {
					// Chicks flagged isSame are removed without adding to currentCount.
					if(!childChick.transform.GetComponent<ChickDetect>().isSame) {
						gameManager.currentCount++;
					}
					childChick.gameObject.DestroyAPS();
					gameManager.chickList.RemoveAt(i);
					// RemoveAt shifts later chicks down one slot, so i is stepped back to avoid
					// skipping the next one.
					i--;
				}
			}
			
			transform.DOLocalMoveZ(1, 1).SetRelative().OnComplete(()=>DieMoveComplete());
			MasterAudio.PlaySound("miss");
			
			StartCoroutine(DieCharacter());
		}
	}

	IEnumerator DieCharacter() {
		yield return new WaitForSeconds(0.5f);
		gameManager.characterManager.DieCharacter(groundIndex);
	}
	
	void DieMoveComplete() {
		Animator ani = GetComponent<Animator>();
		if(ani != null) {
			ani.SetTrigger(attackHash);
			MasterAudio.PlaySound("die");
			
			Sequence mySequence = DOTween.Sequence();
			transform.DOPunchPosition(new Vector3(0, 0, -Constants.ChickSize * 0.75f), 2, 5).OnComplete(()=>chickMoveComplete());
			
			gameManager.gameUIManager.StartCoroutine(gameManager.gameUIManager.ContinueGame());
		}
	}
	
	void chickMoveComplete() {
	}
}
