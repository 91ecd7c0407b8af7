/*
 * Runs one round of a rhythm game. It loads the selected song's data and turns the song's note
 * string into timed coroutines. In song mode these spawn pooled chick objects in four lanes, and
 * in accompaniment mode they only play the note sounds. It also drives the camera tweens for the
 * intro, the continue and the miss views. Awake picks the instrument and starts the intro, and
 * Start loads musicData and copies the balancing values that Accompaniment, NoteSetting and
 * Balance read. Accompaniment hands each note to SongNotePlay, which picks a lane, and NoteSetting
 * then places the chick, sharing noteCount, chickSameList and groundFill across calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public PoolingSystem poolingSystem;
    public GameObject groundAllObject;
    public GameObject designObject;
    public GameObject cameraOrbit;
    public GameObject camera;
    public GDEMusicData musicData;
    /// <summary>
    /// Every chick spawned by NoteSetting is appended here and is never removed in this class.
    /// StopAllObject and ContinueStart walk the whole list to freeze or restore speeds.
    /// </summary>
    public List<Transform> chickList;
    /// <summary>
    /// Lane indexes of the chord being spawned. The list is non-empty only between a '*' token's
    /// chick and the chick of the token that closes the chord.
    /// </summary>
    public List<int> chickSameList;
    public GameObject[] controllButton;

    private float designZ = 0;
    int attackHash = Animator.StringToHash("attack");
    int idleHash = Animator.StringToHash("idle");
    int moveHash = Animator.StringToHash("move");
    int dieHash = Animator.StringToHash("die");
    public Text txtReady;
    public Text txtStart;
    public Text txtScore;
    public Text txtWave;
    public Text txtGold;

    public CharacterManger characterManager;
    public bool isKill = false;
    public int score = 0;
    public int gold = 0;
    /// <summary>
    /// Notes spawned so far, with a chord counted once. Each chick keeps the value current at its
    /// spawn, and Accompaniment uses it to skip spawned notes on a continue.
    /// </summary>
    public int noteCount = 0;
    public int currentCount = 0;

    /// <summary>
    /// Seconds added to the schedule by a "40" duration token. The other duration codes are
    /// multiples or fractions of it, and Balance shrinks it each wave.
    /// </summary>
    public float beatRate = 0;
    public float chickSpeed = 0;
    public float chickSize = 0;

    public GameUIManager gameUIManager;
    public int wave = 0;
    public int star = 0;
    public GameObject WaveStar;

    public bool continueOk = false;

    /// <summary>
    /// Lead time that accompaniment mode waits before it schedules its first note.
    /// </summary>
    private float noteMoveSec = 2f;
    private float waveValue = 0.1f;
    private float waveRate = 0.3f;
    private float chickSpeedValue = 0.1f;
    private float chickSpeedRate = 0.3f;

    private string instrument;

    public GameObject[] instrumetSound;

    /// <summary>
    /// Which of the four lanes the current chord has taken. The flags are cleared only when the
    /// chord's closing token is spawned.
    /// </summary>
    private bool[] groundFill = new bool[4];

    /// <summary>
    /// Divides both chick speed and the spawn distance. GameStart sets it to 1 in adventure mode
    /// and to Constants.ModeValue otherwise.
    /// </summary>
    public float modeValue = 2.5f;

    public AndroidPluginManager apm;

    /// <summary>
    /// Camera pose chosen in GameStart. ContinueReset reuses it to bring the camera back from a
    /// miss view.
    /// </summary>
    private Vector3 pos;
    private Vector3 rotate;

    void Awake()
    {
        // Indexes 0 to 3 select the instrument, and any other value falls back to "piano". The
        // name picks the prefab under Prefabs/ and ends every note sound name.
        if (DataUtil.GetCurrentInstrument() == 0)
            instrument = "piano";
        else if (DataUtil.GetCurrentInstrument() == 1)
            instrument = "phone";
        else if (DataUtil.GetCurrentInstrument() == 2)
            instrument = "guiter";
        else if (DataUtil.GetCurrentInstrument() == 3)
            instrument = "bass";
        else
            instrument = "piano";

        Debug.Log(DataUtil.GetIsAdventureMode());

        // GameStart begins before Start has loaded musicData. Its first step needs only the
        // instrument chosen above.
        StartCoroutine(GameStart());
    }

    void Start () {
        controllButtonActive(false);
        chickList = new List<Transform>();
        chickSameList = new List<int>();        
        Screen.SetResolution(1080, 1920, true);

        poolingSystem = PoolingSystem.Instance;

        GDEDataManager.Init("gde_data_enc", true);

        if (!GDEDataManager.DataDictionary.TryGetCustom(DataUtil.GetSelectSongKey(), out musicData))
        {
            Debug.LogError("Error reading tunic data!");
        }

        // Each call waits one frame, places one design segment at designZ and then advances
        // designZ, so the two calls lay two consecutive segments.
        StartCoroutine(CreateDesign());
        StartCoroutine(CreateDesign());

        // Balance changes these copies each wave, while musicData keeps its loaded values.
        beatRate = musicData.BEAT_RATE;
        waveValue = musicData.WAVE_VALUE;
        waveRate = musicData.WAVE_RATE;
        chickSpeed = musicData.CHICK_SPEED;
        chickSpeedValue = musicData.CHICK_SPEED_VALUE;
        chickSpeedRate = musicData.CHICK_SPEED_RATE;
        chickSize = Constants.ChickSize;
    }

    IEnumerator GameStart()
    {
        // The intro runs in order: instrument prefab, 1 s wait, "ready" text, 2 s wait, "start"
        // text and character start, then the camera moves to the mode's pose.
        Instantiate(Resources.Load<GameObject>("Prefabs/"+instrument));
        yield return new WaitForSeconds(1.0f);

        txtReady.gameObject.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        txtStart.gameObject.SetActive(true);
        
        characterManager.StartChracter();

        float beforeField;
        float field;

        if (DataUtil.GetIsAdventureMode())
        {
            pos = new Vector3(0f, 9f, -5.7f);
            rotate = new Vector3(37f, 0f, 0f);
            beforeField = 100f;
            field = 50f;
            modeValue = 1;
        }
        else
        {
            pos = new Vector3(0f, 10f, -1.2f);
            rotate = new Vector3(62f, 0f, 0f);
            beforeField = 100f;
            field = 50f;
            modeValue = Constants.ModeValue;
        }
        camera.transform.DOLocalMove(pos, 2f).SetDelay(0.2f);
        camera.transform.DOLocalRotate(rotate, 2f, RotateMode.FastBeyond360).SetDelay(0.2f).SetEase(Ease.InOutCubic);

        // The two field-of-view tweens run back to back: out to 100 from 0.2 s to 1.2 s, then in
        // to 50 from 1.2 s to 2.2 s. Only the second tween's completion tells the character
        // manager that the camera is done.
        camera.GetComponent<Camera>().DOFieldOfView(beforeField, 1f).SetEase(Ease.OutQuad).SetDelay(0.2f);
        camera.GetComponent<Camera>().DOFieldOfView(field, 1f).SetEase(Ease.InQuad).SetDelay(1.2f).OnComplete(delegate
            {
                characterManager.cameraComplete(false);
            });

        yield return new WaitForSeconds(1f);
    }

    //for 게임오버시 모든 동작 정지
    public void StopAllObject()
    {
        //병아리들의 스텝정지
        for (int i = 0; i < chickList.Count; i++)
        {
            // Speed zero freezes chicks in place without removing them, so ContinueStart can
            // restart them from where they stopped.
            chickList[i].GetComponent<ChickDetect>().speed = 0;
        }

        controllButtonActive(false);
        this.characterManager.StopCharacter();

        // Stops every coroutine started on this component, including Accompaniment and each
        // pending SongNotePlay, SoundPlay and NoteSetting. Scheduled notes that have not spawned
        // yet are dropped.
        StopAllCoroutines();

        MasterAudio.StopBus("drum");
    }

    //for 이어하기시 모든 동작 리셋
    public void ContinueReset()
    {
        continueOk = true;        
        
        // Moves the orbit back 2 units on local z before the camera returns to the stored pos and
        // rotate.
        Vector3 cameraOrbitPos = new Vector3(cameraOrbit.transform.localPosition.x, cameraOrbit.transform.localPosition.y, cameraOrbit.transform.localPosition.z - 2f);
        cameraOrbit.transform.localPosition = cameraOrbitPos;

        camera.transform.DOLocalMove(pos, 1f);
        camera.transform.DORotate(rotate, 1f, RotateMode.Fast);
        camera.GetComponent<Camera>().DOFieldOfView(50, 1f);

        this.characterManager.CharacterReset();
        isKill = false;

        MasterAudio.PlaySound("continue");

        // The drum sound restarts only when wave is above zero.
        if (wave > 0)
            MasterAudio.PlaySound("drum");

        controllButtonActive(true);
    }

    //for 이어하기시 카메라 리셋 후 병아리들 이동
    public void ContinueStart()
    {
        for (int i = 0; i < chickList.Count; i++)
        {
            // Uses the same speed formula as NoteSetting, so every frozen chick returns to the
            // current chickSpeed scaled by modeValue.
            chickList[i].GetComponent<ChickDetect>().speed = this.chickSpeed / (this.modeValue);
        }
    }

    public void controllButtonActive(bool isActive)
    {
        for (int i = 0; i < controllButton.Length; i++)
        {
            controllButton[i].SetActive(isActive);
        }
    }

    public void LateMissCameraMove()
    {
        // Tweens the camera over 1 s to a fixed side view and widens the field of view to 70.
        camera.transform.DOLocalMove(new Vector3(3.22f, 2.8f, 4.5f), 1f);
        camera.transform.DORotate(new Vector3(15.5f, 217f, 0f), 1f, RotateMode.Fast);
        camera.GetComponent<Camera>().DOFieldOfView(70, 1f);
    }

    public void NoHaveMissCameraMove(int index)
    {
        float pos = 0f;

        // Lanes 0 to 3 map to camera x values of -1.7, -0.6, 0.6 and 1.7. Any other index leaves x
        // at 0.
        if (index == 0)
        {
            pos = -1.7f;
        }
        else if (index == 1)
        {
            pos = -0.6f;
        }
        else if (index == 2)
        {
            pos = 0.6f;
        }
        else if (index == 3)
        {
            pos = 1.7f;
        }

        camera.transform.DOLocalMove(new Vector3(pos, 0.75f, -3.85f), 1f);
        camera.transform.DORotate(new Vector3(348.7f, 360f, 0f), 1f, RotateMode.Fast);
    }

    public void SeqMissCameraMove(GameObject chick)
    {
        // The camera's z is the chick's local z minus the orbit's z, minus a further 6.5.
        camera.transform.DOLocalMove(new Vector3(5.45f, 2.8f, chick.transform.localPosition.z - cameraOrbit.transform.localPosition.z - 6.5f), 1f);
        camera.transform.DORotate(new Vector3(6.5f, 312f, 0f), 1f, RotateMode.Fast);
    }

    public IEnumerator Accompaniment(string noteInfo, int mode, bool isContinue)
    {
        // The note string is split on '#', and each token is "note@duration". A note of "0" is a
        // rest, '*' marks a chord member and '+' marks a sharp. Every note coroutine starts at
        // once with its cumulative delay, so the whole song is scheduled in one pass.
        if (mode == Constants.ACCMode)
        {
            yield return new WaitForSeconds(noteMoveSec);
        }

        if (noteInfo == string.Empty || noteInfo == null)
        {
            yield break;
        }

        string[] tokens = noteInfo.Split('#');

        float delayValue = 0;

        bool isFinish = false;
        int finishNote = 0;
        bool firstRest = false;

        // Finds the last token, scanning from the end down to index 1, whose note is not a rest.
        // If there is none, finishNote stays 0. For example, "3@40#5@40#0@40" gives finishNote 1.
        for (int i = tokens.Length - 1; i > 0; i--)
        {
            string[] noteArray = tokens[i].Split('@');

            if (!noteArray[0].Equals("0"))
            {
                finishNote = i;
                break;
            }
        }

        for (int i = 0; i < tokens.Length; i++)
        {
            // isFinish is never reset, so it stays true for this token and every later one. Tokens
            // after finishNote are rests and spawn nothing.
            if (i == finishNote)
            {
                isFinish = true;
            }

            string[] noteArray = tokens[i].Split('@');

            bool isSharp = false;
            bool isSame = false;

            // Rest tokens before the first note are skipped here. A later rest spawns no chick or
            // sound but adds its duration to the delay.
            if (noteArray[0].Equals("0") && !firstRest)
            {
                continue;
            }

            firstRest = true;

            // On a continue, the first playable token waits half a second and then jumps to the
            // token that starts note noteCount + 1, counted as NoteSetting counts: a rest is no
            // note and a chord is one. Notes already spawned before the stop are not spawned again.
            if (isContinue)
            {
                yield return new WaitForSeconds(0.5f);
                int passed = 0;
                // passed++ runs only when the token is neither a rest nor the second part of a
                // chord, so only note starts are counted. Example: with noteCount 2,
                // "1@40#2*@40#3@40#4@40" counts tokens 0 and 1, passes token 2 as a chord
                // continuation and stops on token 3.
                while (i < tokens.Length && (tokens[i].Split('@')[0].Equals("0") || (i > 0 && tokens[i - 1].IndexOf("*") != -1) || passed++ < noteCount))
                {
                    i++;
                }
                // The for loop's i++ after continue brings i back to the token where the while
                // stopped. delayValue is still 0 there, so that note is scheduled immediately.
                i--;
                isContinue = false;
                continue;
            }

            if (!isSame)
            {
                // A '*' is stripped and marks a chord member. No duration is added for it, so its
                // chick shares the start time of the next token.
                if (noteArray[0].IndexOf("*") != -1)
                {
                    noteArray[0] = noteArray[0].Replace("*", string.Empty);
                    isSame = true;
                }
                else
                {
                    isSame = false;
                }
            }

            if (noteArray[0].IndexOf("+") != -1)
            {
                isSharp = true;
                noteArray[0] = noteArray[0].Replace("+", string.Empty);
            }

            // Rests reach this point only after the first note and spawn nothing. The mode chooses
            // plain sound playback or a chick.
            if (!noteArray[0].Equals("0"))
            {
                if (mode == Constants.ACCMode)
                {
                    StartCoroutine(SoundPlay(noteArray, delayValue, isSharp));
                }
                if (mode == Constants.SongMode)
                {
                    StartCoroutine(SongNotePlay(noteArray, delayValue, isSharp, isFinish, isSame));
                }
            }

            // Only non-chord tokens advance the clock. In beatRate units, "10" adds 4, "20" 2,
            // "21" 3, "40" 1, "41" 1.5, "80" 0.5, "81" 0.75, "160" 0.25, "161" 0.375, "320" 0.125
            // and "321" 0.1875. The codes ending in 3 add 203 2/3, 403 1/3, 803 1/6, 163 1/12 and
            // 323 1/24, and an unlisted code adds nothing. Example: beatRate 0.5 with "41" adds
            // 0.75 s.
            if (!isSame)
            {
                if (noteArray[1] == "10")
                {
                    delayValue = delayValue + (beatRate * 4);
                }
                else if (noteArray[1] == "20")
                {
                    delayValue = delayValue + (beatRate * 2);
                }
                else if (noteArray[1] == "203")
                {
                    delayValue = delayValue + ((beatRate * 2 / 3));
                }
                else if (noteArray[1] == "21")
                {
                    delayValue = delayValue + ((beatRate * 2) + (beatRate * 2 / 2));
                }
                else if (noteArray[1] == "40")
                {
                    delayValue = delayValue + (beatRate);
                }
                else if (noteArray[1] == "403")
                {
                    delayValue = delayValue + ((beatRate / 3));
                }
                else if (noteArray[1] == "41")
                {
                    delayValue = delayValue + (beatRate + (beatRate / 2));
                }
                else if (noteArray[1] == "80")
                {
                    delayValue = delayValue + (beatRate / 2);
                }
                else if (noteArray[1] == "803")
                {
                    delayValue = delayValue + ((beatRate / 2 / 3));
                }
                else if (noteArray[1] == "81")
                {
                    delayValue = delayValue + ((beatRate / 2) + (beatRate / 2 / 2));
                }
                else if (noteArray[1] == "160")
                {
                    delayValue = delayValue + (beatRate / 4);
                }
                else if (noteArray[1] == "163")
                {
                    delayValue = delayValue + ((beatRate / 4 / 3));
                }
                else if (noteArray[1] == "161")
                {
                    delayValue = delayValue + ((beatRate / 4) + (beatRate / 4 / 2));
                }
                else if (noteArray[1] == "320")
                {
                    delayValue = delayValue + (beatRate / 8);
                }
                else if (noteArray[1] == "321")
                {
                    delayValue = delayValue + ((beatRate / 8) + (beatRate / 8 / 2));
                }
                else if (noteArray[1] == "323")
                {
                    delayValue = delayValue + ((beatRate / 8 / 3));
                }
            }
        }
    }

    /// <summary>
    /// The name is "C", then the note, an optional "#", "_" and the instrument; note "45" sharp on
    /// piano gives "C45#_piano". It names both the MasterAudio sound and the chick's
    /// playSoundfileName.
    /// </summary>
    string ConvertFileName(string[] noteArray, bool isSharp)
    {
        string convertFileName = string.Empty;

        if (isSharp)
        {
            convertFileName = string.Format("C{0}#_{1}", noteArray[0], instrument);
        }
        else
        {
            convertFileName = string.Format("C{0}_{1}", noteArray[0], instrument);
        }


        return convertFileName;
    }

    IEnumerator SoundPlay(string[] noteArray, float delayValue, bool isSharp)
    {
        yield return new WaitForSeconds(delayValue);

        MasterAudio.PlaySound(ConvertFileName(noteArray, isSharp));
    }



    //같은 종류의 병아리가 나오면 다른 위치에 병아리 위치
    int SameChickFixLocation(int noteLocation)
    {
        // The caller has already added to chickSameList, so the loop body runs and returns on its
        // first pass whenever any lane is free. It returns the requested lane if that is free,
        // otherwise the lowest free lane, and the requested lane is shared only when all four are
        // taken. Example: two chord notes both on lane 2 get lanes 2 and 0.
        for (int i = 0; i < chickSameList.Count; i++)
        {
            if (!groundFill[noteLocation])
            {
                groundFill[noteLocation] = true;
                return noteLocation;
            }
            else
            {
                for (int j = 0; j < 4; j++)
                {
                    if (!groundFill[j])
                    {
                        groundFill[j] =true;
                        return j;
                    }
                }
            }
        }

        return noteLocation;
    }

    IEnumerator SongNotePlay(string[] noteArray, float delayValue, bool isSharp, bool isFinish, bool isSame)
    {
        yield return new WaitForSeconds(delayValue);

        int noteLocation = 3;
        string scale = "1";

        // A one-character note is the scale digit itself, and a longer one drops its first
        // character, so "45" gives "5". A remainder matching none of the digits below keeps the
        // default lane 3.
        if (noteArray[0].Length == 1)
        {
            scale = noteArray[0];
        }
        else
        {
            scale = noteArray[0].Substring(1);
        }

        // Digits 1 to 7 fold onto four lanes symmetrically: 1 and 7 go to lane 0, 2 and 6 to lane
        // 1, 3 and 5 to lane 2, and 4 to lane 3.
        if (scale.Equals("1") || scale.Equals("7"))
            noteLocation = 0;
        else if (scale.Equals("2") || scale.Equals("6"))
            noteLocation = 1;
        else if (scale.Equals("3") || scale.Equals("5"))
            noteLocation = 2;
        else if (scale.Equals("4"))
            noteLocation = 3;

        StartCoroutine(NoteSetting(noteLocation, noteArray, isSharp, isFinish, isSame));
    }

    //다음 스테이지로 넘어갈때 밸런싱
    void Balance()
    {
        // The step shrinks geometrically. With beatRate 0.5, waveValue 0.1 and waveRate 0.3,
        // successive waves give 0.4, then 0.37, then 0.361, so with a rate below 1 the total cut
        // stays under waveValue / (1 - waveRate). chickSpeed grows by the same pattern.
        beatRate = beatRate - waveValue;
        waveValue = waveValue * waveRate;

        chickSpeed = chickSpeed + chickSpeedValue;
        chickSpeedValue = chickSpeedValue * chickSpeedRate;

        // Size grows 0.5 per wave while it is still below 4, so the last step can end above 4; for
        // example, 3.8 becomes 4.3.
        if (chickSize < 4f)
        {
            chickSize = chickSize + 0.5f;
        }
    }

    public IEnumerator nextWave()
    {
        // Balance runs first so the next wave's schedule uses the new beatRate and chickSpeed.
        // After 3 s the song restarts from its first token in mode 1.
        Balance();
        yield return new WaitForSeconds(3f);
        StartCoroutine(Accompaniment(musicData.SONG, 1, false));
    }

    IEnumerator NoteSetting(int groundIndex, string[] noteArray, bool isSharp, bool isFinish, bool isSame)
    {
        // Waits one frame. If isKill is set by then, no chick is spawned and noteCount does not
        // advance.
        yield return null;

        if (!isKill)
        {
            // Random.Range's integer upper bound is exclusive, so the prefab is one of Chick1 to
            // Chick10.
            var chick = poolingSystem.InstantiateAPS("Chick" + UnityEngine.Random.Range(1, 11), new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));

            if (isSame)
            {
                chickSameList.Add(groundIndex);

                // Only the chord's first member advances noteCount, so a whole chord counts as one
                // note.
                if (chickSameList.Count == 1)
                {
                    noteCount++;
                }

                groundIndex = SameChickFixLocation(groundIndex);
            }
            else
            {
                // The token that closes a chord joins the lane search too. The chord list and all
                // four lane flags are then cleared for the next chord, and noteCount does not
                // advance for this token.
                if (chickSameList.Count != 0)
                {
                    chickSameList.Add(groundIndex);
                    groundIndex = SameChickFixLocation(groundIndex);

                    chickSameList.RemoveRange(0, chickSameList.Count);

                    for (int i = 0; i < 4; i++)
                    {
                        groundFill[i] = false;
                    }
                }
                else
                {
                    noteCount++;
                }
            }

            Transform chickParent = groundAllObject.transform.GetChild(groundIndex);

            chick.transform.parent = chickParent;
            // Kills tweens left on the pooled object from earlier use before repositioning it.
            chick.transform.DOKill();
            // The spawn distance is measured from the orbit's current z, so chicks appear at the
            // same lead after the orbit has moved. A larger modeValue brings them closer.
            chick.transform.localPosition = new Vector3(0f, 0f, cameraOrbit.transform.localPosition.z + Constants.ChickStartZ / this.modeValue);
            chick.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            chick.transform.localScale = new Vector3(chickSize, chickSize, chickSize);
            chick.GetComponent<ChickDetect>().gameManager = this;
            chick.GetComponent<ChickDetect>().playSoundfileName = ConvertFileName(noteArray, isSharp);
            chick.GetComponent<ChickDetect>().groundIndex = groundIndex;
            // All members of a chord carry the same noteCount.
            chick.GetComponent<ChickDetect>().noteCount = noteCount;
            chick.GetComponent<ChickDetect>().speed = chickSpeed / this.modeValue;
            chick.GetComponent<ChickDetect>().isFinish = isFinish;
            chick.GetComponent<ChickDetect>().isSame = isSame;
            chickList.Add(chick.transform);

            Debug.Log("noteCount:" + noteCount);
        }
    }

    public IEnumerator CreateDesign()
    {
        yield return null;

        var design = poolingSystem.InstantiateAPS("designObject", new Vector3(0f, 0f, designZ), Quaternion.Euler(new Vector3(0f, 0f, 0f)));

        design.transform.parent = designObject.transform;

        // The segment's first child is enabled only when low quality is off.
        if (!DataUtil.GetLowQuality())
        {
            design.transform.GetChild(0).gameObject.SetActive(true);
        }

        design.GetComponent<GroundDetect>().gameManager = this;
        // designZ advances one segment length so the next call places its segment after this one.
        designZ += Constants.DesingObjectZ;
    }

    public void ReStartPress()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("LevelScenePortrait");

        // Waits for the asynchronous load of LevelScenePortrait to finish, then destroys this
        // manager's GameObject.
        yield return async;

        if (async.isDone)
        {
            Destroy(gameObject);
        }
    }
}
