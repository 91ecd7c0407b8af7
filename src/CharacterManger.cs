/*
 * Creates the player penguins, one per ground lane, and moves the camera forward. A coroutine
 * spawns a PenguinN prefab under each child of gameManager.groundAllObject, so lane index i picks
 * charactorList[i]. StartChracter, cameraComplete and StopCharacter set one speed on every
 * penguin's PenguinDetect and on this.speed, which Update uses to advance cameraObject. NoteDown
 * handles a lane press, and DieCharacter and CharacterReset tween the group after a miss and back
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class CharacterManger : MonoBehaviour {

	internal Vector3 playerPos;
	internal Vector3 playerPrevPos;
	
	public Transform cameraObject;
	
	/// <summary>
	/// Penguins in lane order, entry i parented to ground child i; it is filled one frame after
	/// Start, so code that indexes it directly must run after that.
	/// </summary>
	List<Transform> charactorList;
	
	public GameManager gameManager;
	
	public float speed;

	private int attackHash = Animator.StringToHash("attack");
	private int idleHash = Animator.StringToHash("idle");
	private int moveHash = Animator.StringToHash("move");
	private int dieHash = Animator.StringToHash("die");

	void Start () {
		charactorList = new List<Transform>();
		StartCoroutine(CreateCharacter());
	}
	
	IEnumerator CreateCharacter() {
		yield return null;
		for(int i = 0; i < gameManager.groundAllObject.transform.childCount; i++) {
			// Prefab names count from one: lane 0 loads Prefabs/Penguin1 and lane 3 loads
			// Penguin4, so each ground child needs a matching prefab.
			Transform characterObject = Instantiate(Resources.Load<GameObject>("Prefabs/Penguin" + (i + 1))).transform;
			Transform ground = gameManager.groundAllObject.transform.GetChild(i);
			characterObject.parent = ground;
			characterObject.GetComponent<PenguinDetect>().speed = speed;
			characterObject.GetComponent<PenguinDetect>().characterManager = this;
			characterObject.GetComponent<PenguinDetect>().index = i;
			characterObject.localPosition = new Vector3(0, 0, 0);
			charactorList.Add(characterObject);
		}
	}
	
	public void StartChracter() {
		for(int i = 0; i < charactorList.Count; i++) {
			Animator ani = charactorList[i].GetComponent<Animator>();
			charactorList[i].GetComponent<PenguinDetect>().speed = 10f;
			if(ani != null) {
				ani.SetBool(moveHash, true);
			}
		}
		
		this.speed = 10f;
	}
	
	/// <summary>
	/// Brings penguins and camera to Constants.PenguinSpeed, then starts the accompaniment in
	/// SongMode and enables the control buttons; isContinue is passed through to Accompaniment.
	/// </summary>
	public void cameraComplete(bool isContinue) {
		for(int i = 0; i < charactorList.Count; i++) {
			Animator ani = charactorList[i].GetComponent<Animator>();
			charactorList[i].GetComponent<PenguinDetect>().speed = Constants.PenguinSpeed;
			if(ani != null) {
				ani.SetBool(moveHash, true);
			}
		}
		
		this.speed = Constants.PenguinSpeed;
		gameManager.StartCoroutine(gameManager.Accompaniment(gameManager.musicData.SONG, Constants.SongMode, isContinue));
		gameManager.controllButtonActive(true);
	}
	
	public void StopCharacter() {
		for(int i = 0; i < charactorList.Count; i++) {
			Animator ani = charactorList[i].GetComponent<Animator>();
			if(ani != null) {
				ani.SetBool(idleHash, true);
				ani.SetBool(moveHash, false);
			}
			charactorList[i].GetComponent<PenguinDetect>().speed = 0f;
		}
		this.speed = 0;
	}
	
	/// <summary>
	/// Every branch moves the three other lanes by fixed index, so the list needs at least four
	/// penguins.
	/// </summary>
	public void DieCharacter(int index) {
		Animator ani = charactorList[index].GetComponent<Animator>();
		if(ani != null) {
			ani.SetBool(idleHash, false);
			ani.SetTrigger(dieHash);
		}

		// SetRelative turns the target into an offset: the penguin slides by -1 in local z over 1
		// second, after a 0.5 second delay.
		charactorList[index].transform.DOLocalMove(new Vector3(0, 0, -1), 1).SetRelative().SetDelay(0.5f);

		if(index == 0) {
			// For lane 0: lane 1 ends at x -0.7 and 2 units lower in z over 2 seconds while
			// turning to 309 degrees; lanes 2 and 3 keep their z and turn to fixed angles.
			charactorList[1].transform.DOLocalMove(new Vector3(-0.7f, 0, charactorList[1].transform.localPosition.z - 2), 2);
			charactorList[1].transform.DOLocalRotate(new Vector3(0, 309, 0), 1);
			
			charactorList[2].transform.DOLocalMove(new Vector3(-0.5f, 0, charactorList[2].transform.localPosition.z), 1);
			charactorList[2].transform.DOLocalRotate(new Vector3(0, 233, 0), 1);
			
			charactorList[3].transform.DOLocalMove(new Vector3(0, 0, charactorList[3].transform.localPosition.z), 1);
			charactorList[3].transform.DOLocalRotate(new Vector3(0, 247, 0), 1);
		}else if (index == 1) {
			charactorList[0].transform.DOLocalMove(new Vector3(0, 0, charactorList[0].transform.localPosition.z), 1);
			charactorList[0].transform.DOLocalRotate(new Vector3(0, 120, 0), 1);
			
			charactorList[2].transform.DOLocalMove(new Vector3(-0.31f, 0, charactorList[2].transform.localPosition.z - 1), 2);
			charactorList[2].transform.DOLocalRotate(new Vector3(0, 266, 0), 1);
			
			charactorList[3].transform.DOLocalMove(new Vector3(0, 0, charactorList[3].transform.localPosition.z), 1);
			charactorList[3].transform.DOLocalRotate(new Vector3(0, 231, 0), 1);
		}else if (index == 2) {
			charactorList[0].transform.DOLocalMove(new Vector3(1.4f, 0, charactorList[0].transform.localPosition.z - 2), 2);
			charactorList[0].transform.DOLocalRotate(new Vector3(0, 77.4f, 0), 1);
			
			charactorList[1].transform.DOLocalMove(new Vector3(0, 0, charactorList[1].transform.localPosition.z), 1);
			charactorList[1].transform.DOLocalRotate(new Vector3(0, 124f, 0), 1);
			
			charactorList[3].transform.DOLocalMove(new Vector3(0, 0, charactorList[3].transform.localPosition.z), 1);
			charactorList[3].transform.DOLocalRotate(new Vector3(0, 231, 0), 1);
		}else if(index == 3) {
			charactorList[0].transform.DOLocalMove(new Vector3(1.5f, 0, charactorList[0].transform.localPosition.z), 2);
			charactorList[0].transform.DOLocalRotate(new Vector3(0, 77.4f, 0), 1);
			
			charactorList[1].transform.DOLocalMove(new Vector3(1.27f, 0, charactorList[1].transform.localPosition.z), 2);
			charactorList[1].transform.DOLocalRotate(new Vector3(0, 111f, 0), 1);
			
			charactorList[2].transform.DOLocalMove(new Vector3(0.3f, 0, charactorList[2].transform.localPosition.z - 1), 2);
			charactorList[2].transform.DOLocalRotate(new Vector3(0, 96, 0), 1);
		}
	}

	public void CharacterReset() {
		for(int i = 0; i < charactorList.Count; i++) {
			Animator ani = charactorList[i].GetComponent<Animator>();
			if(ani != null) {
				ani.SetBool(idleHash, true);
				ani.SetBool(moveHash, false);
			}
			// Killing tweens first stops any death moves still running, which would otherwise play
			// alongside the reset tweens.
			charactorList[i].transform.DOKill();
			charactorList[i].transform.DOLocalMove(new Vector3(0, 0, gameManager.cameraOrbit.transform.localPosition.z), 1);
			charactorList[i].transform.DOLocalRotate(new Vector3(0, 0, 0), 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(cameraObject) {
			playerPos = cameraObject.position;
			playerPrevPos = playerPos;
			// Moves along the camera's own forward axis scaled by deltaTime, so at speed 3 it
			// advances 3 units per second.
			cameraObject.Translate(Vector3.forward * speed* Time.deltaTime,Space.Self);
		}
	}
	
	public void NoteDown(int pressIndex) {
		// Vibration is requested before the empty-list check, so a press still vibrates when no
		// chicks remain.
		if(!DataUtil.GetNoVibration()) {
			gameManager.apm.CallAndroid_Vibration("1");
		}

		if(gameManager.chickList.Count == 0) {
			return;
		}

		// The flag is cleared before restarting, so only the first press after a continue resumes
		// play through cameraComplete(true).
		if(gameManager.continueOk) {
			gameManager.continueOk = false;
			gameManager.ContinueStart();
			cameraComplete(true);
		}

		// Stopping coroutines and tweens and zeroing rotation clears this penguin's earlier action
		// before it is marked moving and RaycastHitChick runs.
		charactorList[pressIndex].GetComponent<PenguinDetect>().StopAllCoroutines();
		charactorList[pressIndex].DOKill();
		charactorList[pressIndex].localRotation	= Quaternion.Euler(new Vector3(0, 0, 0));
		charactorList[pressIndex].GetComponent<PenguinDetect>().isMoving = true;
		charactorList[pressIndex].GetComponent<PenguinDetect>().RaycastHitChick();
		
		// Skipped once isKill is set, which ChickDetect does on a miss.
		if(!gameManager.isKill) {
			Animator ani = charactorList[pressIndex].GetComponent<Animator>();
			ani.SetBool(moveHash, true);
		}
	}
}
