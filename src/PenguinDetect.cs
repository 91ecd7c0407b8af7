/*
 * Moves a penguin along its local z axis, and when asked, casts a ray forward to decide whether it
 * has struck the right chick. Chicks must be hit in order: a chick whose noteCount is ahead of the
 * game's currentCount, or ahead of the first chick still listed, ends the run, and so does a ray
 * that hits nothing. A correct hit raises the score, sometimes the gold, and on a finishing chick
 * the wave and stars. It then removes the chick and sets isStop, which makes Update drive the
 * penguin backward until it passes the camera. Shared game state lives on
 * characterManager.gameManager, and the isKill flag makes sure only one failure path runs.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class PenguinDetect : MonoBehaviour {

    public bool isMoving, isStop;

    RaycastHit hit;

    public float speed,chickSpeed;

    public CharacterManger characterManager;

    public int index;
    /// <summary>
    /// Animator parameter names are hashed once per instance, so the SetBool and SetTrigger calls
    /// skip a string lookup each time.
    /// </summary>
    int attackHash = Animator.StringToHash("attack");
    int idleHash = Animator.StringToHash("idle");
    int moveHash = Animator.StringToHash("move");
    int damageHash = Animator.StringToHash("damage");
    int dieHash = Animator.StringToHash("die");
    void ChickComplete(GameObject chick)
    {
        // Tweens are killed before DestroyAPS so that no running tween touches the chick
        // afterward.
        chick.transform.DOKill();
        chick.gameObject.DestroyAPS();
    }
    public void RaycastHitChick()
    {
		// The ray starts at the penguin and follows its facing direction; a hit on a collider
		// without the "chick" tag changes nothing.
		if (Physics.Raycast(transform.position, transform.forward, out hit))
		{
			if (hit.collider.gameObject && hit.collider.CompareTag("chick"))
			{
                 GameObject chickObject= hit.collider.gameObject;
                // The penguin snaps to x and y 0, one unit in front of the chick on z.
                this.transform.localPosition = new Vector3(0, 0, chickObject.transform.localPosition.z - 1);

                    bool isMultiCount = false;
                    // Being ahead of the first chick in chickList counts as skipping, because that
                    // chick has to be taken first.
                    if(chickObject.GetComponent<ChickDetect>().noteCount > characterManager.gameManager.chickList[0].GetComponent<ChickDetect>().noteCount)
                    {
                        isMultiCount = true;
                    }

                    // With currentCount 4, a chick with noteCount 6 fails (4 + 1 < 6), while one
                    // with noteCount 5 passes as long as it is not ahead of the first listed
                    // chick.
                    if ((characterManager.gameManager.currentCount + 1 < chickObject.GetComponent<ChickDetect>().noteCount) || isMultiCount)
                    {
                        // isKill guards the failure path so that a second failing raycast cannot
                        // stop objects or start ContinueGame again.
                        if (!characterManager.gameManager.isKill)
                        {
                            characterManager.gameManager.StopAllObject();
                            characterManager.gameManager.isKill = true;

                            Animator anim = GetComponent<Animator>();
                            if (anim != null)
                            {
                                // A relative move of zero does not move the chick; it only waits
                                // 0.5 s before DieMoveComplete punches it and plays the die sound.
                                chickObject.transform.DOLocalMoveZ(0, 0.5f).SetRelative().OnComplete(() => DieMoveComplete(chickObject));
                                MasterAudio.PlaySound("hit1");
                                anim.SetBool(moveHash, false);
                                anim.SetTrigger(dieHash);
                                anim.SetBool(idleHash, false);
                            }
                            characterManager.gameManager.SeqMissCameraMove(chickObject);
                            characterManager.gameManager.gameUIManager.StartCoroutine(characterManager.gameManager.gameUIManager.ContinueGame());
                        }
                    }
                    else
                    {

                        isMoving = false;
                        // Chicks flagged isSame still add score but do not advance currentCount,
                        // so the order check for the next chick stays where it was.
                        if (!chickObject.GetComponent<ChickDetect>().isSame)
                            characterManager.gameManager.currentCount++;
                        characterManager.gameManager.score+=1;

                        characterManager.gameManager.txtScore.text = characterManager.gameManager.score.ToString();

                        characterManager.gameManager.txtScore.transform.DORewind(true);
                        characterManager.gameManager.txtScore.transform.DOPunchScale(new Vector3(1, 1, 1), 0.5f, 3, 0.1f).SetRelative(false);
                        ChickDetect chickDetect = chickObject.GetComponent<ChickDetect>();

                        if (chickDetect.isFinish)
                        {
                            MasterAudio.PlaySound("ok");
                            characterManager.gameManager.txtWave.gameObject.SetActive(false);
                            characterManager.gameManager.wave++;
                            characterManager.gameManager.txtWave.text = "wave " + characterManager.gameManager.wave.ToString();
                            characterManager.gameManager.txtWave.gameObject.SetActive(true);

                            // Stars follow the wave number for waves 1 to 3; from wave 4 on, star
                            // stays at 3 and the same three stars are shown again.
                            if (characterManager.gameManager.star <4)
                            {
                                if (characterManager.gameManager.wave == 1)
                                    characterManager.gameManager.star = 1;
                                if (characterManager.gameManager.wave == 2)
                                    characterManager.gameManager.star = 2;
                                if (characterManager.gameManager.wave == 3)
                                    characterManager.gameManager.star = 3;
                                for (int i = 0; i < characterManager.gameManager.star; i++)
                                {
                                    characterManager.gameManager.WaveStar.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
                                    characterManager.gameManager.WaveStar.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                                }
                                // Turning WaveStar off and on again fires its enable once more,
                                // even when it was already active.
                                characterManager.gameManager.WaveStar.SetActive(false);
                                characterManager.gameManager.WaveStar.SetActive(true);
                            }
                            // noteCount is reset before nextWave starts, so the new wave begins
                            // counting from zero.
                            characterManager.gameManager.noteCount = 0;
                            MasterAudio.StopBus("drum");
                            MasterAudio.PlaySound("drum");
                            characterManager.gameManager.StartCoroutine(characterManager.gameManager.nextWave());
                        }
                        else
                        {
                            // A currentCount that divides by both 6 and 5, such as 30, plays both
                            // sounds.
                            if(characterManager.gameManager.currentCount % 6==0)
                            MasterAudio.PlaySound("goodsound");

                            if (characterManager.gameManager.currentCount % 5 == 0)
                            {
                                MasterAudio.PlaySound("gold");
                                characterManager.gameManager.gold++;
                                // Each fifth count gives 1 + wave gold, so at wave 2 and
                                // currentCount 10 gold goes up by 3.
                                characterManager.gameManager.gold += characterManager.gameManager.wave;
                                characterManager.gameManager.txtGold.text = characterManager.gameManager.gold.ToString();
                                characterManager.gameManager.txtGold.transform.DORewind(true);
                                characterManager.gameManager.txtGold.transform.DOPunchScale(new Vector3(1, 1, 1), 0.5f, 3, 0.1f).SetRelative(true);
                            }

                        }

                        isStop = true;
                        // The chick's speed is saved before the chick is removed, because Update
                        // uses it to pace the penguin's retreat.
                        chickSpeed = chickObject.GetComponent<ChickDetect>().speed;
                        // The chick leaves chickList before it is destroyed, so chickList[0] in
                        // the next order check refers to the next chick still waiting.
                        characterManager.gameManager.chickList.Remove(chickDetect.transform);
                        chickDetect.transform.DOKill();
                        chickDetect.gameObject.DestroyAPS();
                        Animator anim = chickObject.GetComponent<Animator>();
                        if (anim != null)
                        {
                            anim.SetTrigger(damageHash);
                        }
                        if(!string.IsNullOrEmpty(chickDetect.playSoundfileName))
                        {
                            MasterAudio.PlaySound(chickDetect.playSoundfileName);
                        }
 
                        // The hit effect is loaded from Resources on every hit, parented beside
                        // the chick and placed one unit above it.
                        GameObject effect = (GameObject)Instantiate(Resources.Load("Prefabs/PartcleHit"));
                        effect.transform.SetParent(chickDetect.transform.parent);
                        Vector3 pos = chickDetect.transform.localPosition;
                        pos.y += 1;
                        effect.transform.localPosition = pos;
                        effect.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

                        anim = GetComponent<Animator>();
                        if (anim != null)
                        {
                            anim.SetBool(moveHash, false);
                            anim.SetTrigger(attackHash);
                        }

                        // The penguin turns around to face back, which matches the backward travel
                        // Update starts now that isStop is set.
                        StartCoroutine(RotateCharacter());

                }
			}
		}
        else
        {
            // This branch runs only when the ray hits nothing at all.
            if(!characterManager.gameManager.isKill)
            {
                characterManager.gameManager.StopAllObject();
                characterManager.gameManager.isKill = true;
                characterManager.gameManager.NoHaveMissCameraMove(index);
                MasterAudio.PlaySound("miss1");
                // On a miss the penguin keeps going forward 4000 units over 35 s, slowing as it
                // goes.
                transform.DOLocalMoveZ(4000, 35).SetEase(Ease.OutQuad);
                characterManager.gameManager.gameUIManager.StartCoroutine(characterManager.gameManager.gameUIManager.ContinueGame());
            }
        }
    }

    private void DieMoveComplete(GameObject chick)
    {
        chick.transform.DOPunchPosition(new Vector3(0, 0, -1.5f),2f,5,1f,false);
        MasterAudio.PlaySound("die");
    }

    IEnumerator RotateCharacter()
    {
        // Killing tweens first keeps an earlier rotation or move from fighting the 180° turn that
        // follows after 0.2 s.
        transform.DOKill();
        yield return new WaitForSeconds(0.2f);
        transform.DOLocalRotate(new Vector3(0, 180, 0), 0.2f);
    }
    void PunchComplete()
    {
    }
    /// <summary>
    /// This returns the animator to idle and turns the penguin to face forward again over half a
    /// second.
    /// </summary>
    void MoveComplete()
    {
        transform.GetComponent<Animator>().SetBool(moveHash, false);
        transform.GetComponent<Animator>().SetBool(idleHash,true);
        transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f);
    }
    void Update()
    {
        if(isStop&&!characterManager.gameManager.isKill)
        {
            // While returning, the penguin moves backward 4 units/s faster than the chick it hit,
            // so a chick speed of 6 gives -10 units per second.
            transform.Translate(0, 0, (-chickSpeed-4) * Time.deltaTime);
        }
        else
        {
            // In every other case, including after isKill is set, the penguin moves forward at
            // speed.
            transform.Translate(0, 0, speed*Time.deltaTime);
        }

        // The return ends once the penguin falls behind the camera on z.
        if(characterManager.cameraObject.transform.localPosition.z > this.transform.localPosition.z&&isStop&&!characterManager.gameManager.isKill)
        {
            // The penguin is clamped 0.3 units behind the camera, and any pending RotateCharacter
            // and its tweens are stopped so the final turn forward wins.
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, characterManager.cameraObject.transform.localPosition.z - 0.3f);
            StopAllCoroutines();
            transform.DOKill();

            isStop = false;
            Animator anim = GetComponent<Animator>();
            // The move animation starts again only while continueOk is false.
            if(!characterManager.gameManager.continueOk)
            {
                anim.SetBool(moveHash, true);
            }
            transform.DOLocalRotate(new Vector3(0, 0, 0),0.2f);
        }
    }
}
