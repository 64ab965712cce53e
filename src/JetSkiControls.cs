/*
 * Runs one jet ski race level. Start builds the level's environment, collects that level's ring
 * spawn points, applies the saved skin, extends the time limit and sets the volumes. Update runs
 * the tutorial hints, the start-light countdown, the clock, pausing, the speedometer needle and
 * the one-time end-of-level reactions. FixedUpdate turns held keys, on-screen button flags or
 * device tilt into speed, heading and a visual lean. The on-screen buttons only set booleans that
 * FixedUpdate reads every physics step. Speed and steering change only after LightsControl4 sets
 * StartGame, apart from a boundary hit setting speed to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JetSkiControls : MonoBehaviour {

    //variables start
    public Slider musicSlider;
    public Slider soundSlider;
    private bool settingsIsActive = false;
    private bool isPaused = false;
    /// <summary>
    /// speed is in units per second along the forward axis, with negative values reversing;
    /// FixedUpdate keeps it between about -10.2 and 25.1. tilt is the lean angle in degrees about
    /// child0's local z axis.
    /// </summary>
    public float speed, tilt;
    /// <summary>
    /// count is the index of the next spawn point in InsPos; RingInstantiation uses it and then
    /// advances it.
    /// </summary>
    public int count;

    public Transform child0;
    /// <summary>
    /// right and left record the current steering direction, and setting one clears the other.
    /// </summary>
    bool right = false;
    bool left = false;
    /// <summary>
    /// These flags are set while an on-screen button is held and cleared when it is released;
    /// FixedUpdate and the needle code in Update read them.
    /// </summary>
    private bool SpeedCheck = false;
    private bool DecelerateCheck = false;
    private bool BrakeCheck = false;
    private bool TurnRightCheck = false;
    private bool TurnLeftCheck = false;
    private bool TurnRightAcc = false;
    private bool TurnLeftAcc = false;
    /// <summary>
    /// StartGame stays false until LightsControl4 runs at the end of the start lights.
    /// </summary>
    private bool StartGame = false;
    /// <summary>
    /// While this is true, Update queues the light callbacks again every frame; LightsControl4
    /// clears it.
    /// </summary>
    private bool LightsCheck = false;
    public GameObject Ring;
    /// <summary>
    /// InsPos is filled in Start from the children of the current level's InsPositions entry, so
    /// the child order is the ring order.
    /// </summary>
    public List<Transform> InsPos;
    public GameObject[] MenuPanel;
    public GameObject[] Hints;
    public GameObject[] Lights;
    Vector3 InitialPos;
    /// <summary>
    /// HintsInt is the index of the tutorial hint currently shown in level 0.
    /// </summary>
    int HintsInt, LightsInt;
    public Transform speedoMeterNeedle;
    public float[] needleRotations;
    public int neddleIndex = 0;
    public int[] LevelRings;
    public GameObject Music;
    public GameObject ButtonClick;
    public Sprite[] Sounds;
    public AudioClip Button;
    public GameObject Button1;
    public GameObject Button2;
    public GameObject[] Env;
    public GameObject[] JetSkiPart;
    public Texture[] Textures;
    public bool GameOver = false, MissionAccomplished = false;
    /// <summary>
    /// Both start true and are cleared after the first reaction, so points are awarded and panels
    /// switched only once per outcome.
    /// </summary>
    private bool GameOverCheck = true, MACheck = true;
    /// <summary>
    /// The value set on the component is the base time; Start adds a bonus that depends on the
    /// level.
    /// </summary>
    public float TimeLeft;
    public Text Clock, Collectables;
    public Transform[] InsPositions;
    //variables start end

    void Start()
    {
        AdsManager.Instance.HideBanner();
        // TiltCont 1 means accelerometer steering, so Button1 and Button2 are hidden; any other
        // value shows them.
        if (PlayerPrefs.GetInt("TiltCont") == 1)
        {
            Button1.SetActive(false);
            Button2.SetActive(false);
        }
        else
        {
            Button1.SetActive(true);
            Button2.SetActive(true);
        }

        // The environment prefab for the current level is placed at the position stored in the
        // prefab itself.
        Instantiate(Env[MenuManager.CurrentLevel], Env[MenuManager.CurrentLevel].transform.position, Quaternion.identity);

        // Only level numbers 0 to 9 get spawn points; the matching InsPositions entry is activated
        // and its children are copied in order.
        for (int i = 0; i < 10; i++)
        {
            if (i == MenuManager.CurrentLevel)
            {
                InsPositions[i].gameObject.SetActive(true);
                for (int j = 0; j < InsPositions[MenuManager.CurrentLevel].childCount; j++)
                {
                    InsPos.Add(InsPositions[MenuManager.CurrentLevel].transform.GetChild(j));
                }
            }
        }
        // The stored lock value for the selected skin decides the texture. For example,
        // SelectedTexture 3 with JetSkiLock3 equal to 0 uses Textures[3]; any other lock value
        // falls back to Textures[0].
        if (PlayerPrefs.GetInt("JetSkiLock" + PlayerPrefs.GetInt("SelectedTexture")) == 0)
        {
            JetSkiPart[0].GetComponent<MeshRenderer>().material.mainTexture = Textures[PlayerPrefs.GetInt("SelectedTexture")];
            JetSkiPart[1].GetComponent<MeshRenderer>().material.mainTexture = Textures[PlayerPrefs.GetInt("SelectedTexture")];

        }
        else
        {
            JetSkiPart[0].GetComponent<MeshRenderer>().material.mainTexture = Textures[0];
            JetSkiPart[1].GetComponent<MeshRenderer>().material.mainTexture = Textures[0];

        }
        HintsInt = 0;
        LightsCheck = true;
        Time.timeScale = 1f;
        count = 0;
        // The collected counter is reset before the first ring is spawned, so the HUD and
        // CalculatePoints start from zero.
        HurdleCont.Collected = 0;
        // This spawns the first ring at InsPos[0] and leaves count at 1.
        RingInstantiation();
        if (!StartGame && MenuManager.CurrentLevel == 0 && !Hints[0].activeSelf)
        {
            Hints[0].SetActive(true);
        }
        speed = 0;
        tilt = 0;
        right = false;
        left = false;

        // The lean is applied to the first child, so the body tilts without changing the heading
        // of the root, which FixedUpdate rotates and moves.
        child0 = transform.GetChild(0);
        GameOver = false;
        MissionAccomplished = false;
        StartGame = false;

        // Level 0 gets no bonus; for example, level 4 adds 15 seconds to the base value.
        if (MenuManager.CurrentLevel == 1)
            TimeLeft += 5.0f;
        else if (MenuManager.CurrentLevel == 2)
            TimeLeft += 7.0f;
        else if (MenuManager.CurrentLevel == 3)
            TimeLeft += 10.0f;
        else if (MenuManager.CurrentLevel == 4)
            TimeLeft += 15.0f;
        else if (MenuManager.CurrentLevel == 5)
            TimeLeft += 25.0f;
        else if (MenuManager.CurrentLevel == 6)
            TimeLeft += 35.0f;
        else if (MenuManager.CurrentLevel == 7)
            TimeLeft += 40.0f;
        else if (MenuManager.CurrentLevel == 8)
            TimeLeft += 50.0f;
        else if (MenuManager.CurrentLevel == 9)
            TimeLeft += 60.0f;

        // Both sources play at full volume until the settings have been saved once.
        ButtonClick.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("IsSound", 1f);
        Music.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("IsMusic", 1f);
    }

    void Update()
    {
        // Escape toggles pause, but it is ignored once the level has failed or been completed.
        if (Input.GetKeyDown(KeyCode.Escape) && !GameOver && !MissionAccomplished)
        {
            if (isPaused == false)
            {
                Pause();
                isPaused = true;
            }
            else
            {
                Resume();
                isPaused = false;
            }
        }
        Collectables.text = HurdleCont.Collected.ToString();
        // The needle eases toward -80 degrees by a fraction proportional to speed; at speed 10
        // that is 0.001 per frame, so it creeps. Only the on-screen accelerate flag moves it, not
        // the W key.
        if (speed <= 25 && SpeedCheck && speed>2)
        {
            speedoMeterNeedle.rotation = Quaternion.Slerp(speedoMeterNeedle.rotation, Quaternion.Euler(0f, 0f, -80), speed * 0.0001f);
        }
        // A speed of exactly 2 comes from OnCollisionEnter, and it snaps the needle straight to 75
        // degrees.
        if(speed==2)
        {
            speedoMeterNeedle.rotation = Quaternion.Slerp(speedoMeterNeedle.rotation, Quaternion.Euler(0f, 0f, 75), 1f);
        }
        // Braking or decelerating eases the needle toward 85 degrees by 10% per frame.
        if (DecelerateCheck || BrakeCheck)
        {
            speedoMeterNeedle.rotation = Quaternion.Slerp(speedoMeterNeedle.rotation, Quaternion.Euler(0f, 0f, 85), 0.1f);
        }
        if (MenuManager.CurrentLevel==0)
        {
            // In level 0, each click in scene 1 hides the current hint and shows the next one.
            // Once HintsInt reaches Hints.Length, the else branch starts the lights.
            if (!StartGame && Application.loadedLevel == 1 && HintsInt < Hints.Length)
            {

                if (Input.GetMouseButtonDown(0))
                {
                    if (Hints[HintsInt].activeSelf)
                    {
                        Hints[HintsInt].SetActive(false);
                        HintsInt += 1;
                        if (HintsInt < Hints.Length)
                        {
                            Hints[HintsInt].SetActive(true);
                        }
                    }

                }


            }
            else
            {
                // Light 0 turns on at once, and lights 1 to 3 follow at 1, 2 and 3 seconds. At 4
                // seconds all go off and the race starts. The extra calls queued on later frames
                // have no visible effect, because each step checks a light that is already off by
                // then.
                if (LightsCheck)
                {
                    Lights[0].SetActive(true);
                    Invoke("LightsControl1", 1f);
                    Invoke("LightsControl2", 2f);
                    Invoke("LightsControl3", 3f);
                    Invoke("LightsControl4", 4f);
                }
            }

        }
        else
        {
            if (LightsCheck)
            {
                Lights[0].SetActive(true);
                Invoke("LightsControl1", 1f);
                Invoke("LightsControl2", 2f);
                Invoke("LightsControl3", 3f);
                Invoke("LightsControl4", 4f);
            }
        }

        // The clock runs down only after the start and until the mission is accomplished. Reaching
        // zero at any time sets GameOver.
        if (TimeLeft > 0)
        {
            if (StartGame && !MissionAccomplished)
                TimeLeft -= Time.deltaTime;
        }
        else
        {
            GameOver = true;
            TimeLeft = 0;
        }
        Clock.text = TimeLeft.ToString("F2");

        if (GameOver && GameOverCheck)
        {
            CalculatePoints();
            GameFailed();
            GameOverCheck = false;
        }
        if (MissionAccomplished && MACheck)
        {
            CalculatePoints();
            // Points are added at once, but the completed panel appears 2 seconds later.
            Invoke("LevelCompleted", 2f);
            MACheck = false;
        }
    }

    void FixedUpdate()
    {
       // Both branches move by speed times the step along forward, so negative speed moves
       // backward. For example, speed 20 with a 0.02 s step moves 0.4 units.
       if (speed >= 0)
            GetComponent<Rigidbody>().MovePosition(transform.position + transform.forward * (speed * Time.deltaTime));
        else
            GetComponent<Rigidbody>().MovePosition(transform.position + -transform.forward * -speed * Time.deltaTime);

        if (StartGame)
        {
            if (PlayerPrefs.GetInt("TiltCont") == 0)
            {
                // The lean decays by 2 degrees per step toward zero unless an on-screen turn
                // button is held.
                if (!TurnLeftCheck && !TurnRightCheck)
                {
                    if (tilt > 0)
                    {
                        tilt -= 2;
                    }
                    else if (tilt < 0)
                    {
                        tilt += 2;
                    }
                }

                if (right || TurnRightCheck)
                {
                    // Slerp clamps t at 1, so with a 0.02 s step both 100*dt and 50*dt set the
                    // lean straight to tilt.
                    child0.transform.localRotation = Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(Vector3.forward * tilt), 100 * Time.deltaTime);
                }
                else if (left || TurnLeftCheck)
                {
                    child0.transform.localRotation = Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(Vector3.forward * tilt), 100 * Time.deltaTime);
                }
                else
                {
                    child0.transform.localRotation = Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(Vector3.forward * tilt), 50 * Time.deltaTime);
                }
            }
            if (BrakeCheck)
            {
                // Brake moves speed toward zero by 1 per step, and stops at zero without crossing it.
                if (speed < 0)
                {
                    speed = Mathf.Min(speed + 1, 0);
                }
                else if (speed > 0)
                {
                    speed = Mathf.Max(speed - 1, 0);
                }
                else if (speed == 0)
                {
                    speed = 0;
                }
            }
            // Speed rises by 0.1 per step while it is at or below 25. At a 0.02 s step, going from
            // 0 to 25 takes about 5 seconds.
            if (Input.GetKey(KeyCode.W) || SpeedCheck)
            {
                if (speed <= 25)
                {
                    speed += 0.1f;
                }
            }
            // Reversing is twice as fast as accelerating and stops near -10.2.
            if (Input.GetKey(KeyCode.S) || DecelerateCheck)
            {
                if (speed >= -10)
                {
                    speed -= 0.2f;
                }
            }
            if (PlayerPrefs.GetInt("TiltCont") == 0)
            {
                if (Input.GetKey(KeyCode.D)||TurnRightCheck)
                {
                    // The range check stops the lean near -32 degrees; each step also yaws the
                    // craft 1.5 degrees to the right.
                    if (tilt <= 32 && tilt >= -30)
                    {
                        tilt -= 2;
                    }
                    transform.Rotate(0, 1.5f, 0);
                    if (!right)
                    {
                        right = true;
                        left = false;
                    }
                }
                else
                {
                    if (right)
                    {
                        right = false;
                    }
                }
                if (Input.GetKey(KeyCode.A)||TurnLeftCheck)
                {
                    // This mirrors the right turn: the lean stops near 32 degrees and the craft
                    // yaws 1.5 degrees left per step.
                    if (tilt >= -32 && tilt <= 30)
                    {
                        tilt += 2;
                    }
                    transform.Rotate(0, -1.5f, 0);
                    if (!left)
                    {
                        left = true;
                        right = false;
                    }
                }
                else
                {
                    if (left)
                    {
                        left = false;
                    }
                }
            }
            if (PlayerPrefs.GetInt("TiltCont") == 1)
            {
                // Readings beyond ±0.5 are nudged toward ±1 by dt/6 of the gap. For example, x =
                // 0.4 gives a lean of -10 degrees and a yaw of 0.6 degrees per step. W and S still
                // change speed in this mode.
                var accelerationX = Input.acceleration.x;

                if (accelerationX < -0.5f)
                {
                    accelerationX = Mathf.Lerp(accelerationX, -1f, Time.deltaTime / 6f);
                }
                else if (accelerationX > 0.5f)
                {
                    accelerationX = Mathf.Lerp(accelerationX, 1f, Time.deltaTime / 6f);
                }
                tilt = -accelerationX * 25f;
                transform.Rotate(0, accelerationX * 1.5f, 0);
                child0.transform.localRotation = Quaternion.Slerp(Quaternion.identity, Quaternion.Euler(Vector3.forward * tilt), 100 * Time.deltaTime);

            }
            
        }
    }
    void OnCollisionEnter(Collision other)
    {
            // A collider whose parent is tagged Boundary drops speed to 2, which also makes Update
            // snap the needle.
            if (other.transform.parent != null && other.transform.parent.tag == "Boundary")
            {
                speed = 2f;
            }
    }

    /// <summary>
    /// Each call uses up one spawn point, so InsPos must have more entries than count or the index
    /// throws.
    /// </summary>
    public void RingInstantiation()
    {
        Instantiate(Ring, InsPos[count].position, InsPos[count].rotation);
        count++;
    }

    public void LightsControl1()
    {
        if (Lights[0].activeSelf)
            Lights[1].SetActive(true);
    }
    public void LightsControl2()
    {
        if (Lights[1].activeSelf)
            Lights[2].SetActive(true);
    }
    public void LightsControl3()
    {
        if (Lights[2].activeSelf)
            Lights[3].SetActive(true);
    }
    /// <summary>
    /// This ends the countdown: it clears the lights if they are still on, stops Update from
    /// queuing them again and enables control.
    /// </summary>
    public void LightsControl4()
    {
        if (Lights[0].activeSelf)
        {
            Lights[0].SetActive(false);
            Lights[1].SetActive(false);
            Lights[2].SetActive(false);
            Lights[3].SetActive(false);
        }
        LightsCheck = false;
        StartGame = true;
    }

    /// <summary>
    /// Setting timeScale to 0 freezes FixedUpdate and the clock, but Update keeps running, so
    /// Escape can still resume.
    /// </summary>
    public void Pause()
    {
        isPaused = true;
        ButtonClick.GetComponent<AudioSource>().mute = true;
        Music.GetComponent<AudioSource>().mute = true;
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        if (MenuPanel[0].activeSelf)
        {
            MenuPanel[0].SetActive(false);
        }
        if (!MenuPanel[1].activeSelf)
        {
            MenuPanel[1].SetActive(true);
        }
        if (MenuPanel[2].activeSelf)
        {
            MenuPanel[2].SetActive(false);
        }
        if (MenuPanel[3].activeSelf)
        {
            MenuPanel[3].SetActive(false);
        }
        if (MenuPanel[4].activeSelf)
        {
            MenuPanel[4].SetActive(false);
        }
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowUnityAdmob();
        Time.timeScale = 0;
    }
    public void Resume()
    {
        // Time is restored before the panels switch back to panel 0, the panel shown during play.
        Time.timeScale = 1;
        isPaused = false;
        ButtonClick.GetComponent<AudioSource>().mute = false;
        Music.GetComponent<AudioSource>().mute = false;
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        if (!MenuPanel[0].activeSelf)
        {
            MenuPanel[0].SetActive(true);
        }
        if (MenuPanel[1].activeSelf)
        {
            MenuPanel[1].SetActive(false);
        }
        if (MenuPanel[2].activeSelf)
        {
            MenuPanel[2].SetActive(false);
        }
        if (MenuPanel[3].activeSelf)
        {
            MenuPanel[3].SetActive(false);
        }
        if (MenuPanel[4].activeSelf)
        {
            MenuPanel[4].SetActive(false);
        }
        AdsManager.Instance.HideBanner();

    }
    /// <summary>
    /// Panel 2 is shown and time is frozen; time stays at 0 until MainMenu or Restart sets it back
    /// to 1.
    /// </summary>
    public void GameFailed()
    {
        Music.GetComponent<AudioSource>().mute = true;
        if (MenuPanel[0].activeSelf)
        {
            MenuPanel[0].SetActive(false);
        }
        if (MenuPanel[1].activeSelf)
        {
            MenuPanel[1].SetActive(false);
        }
        if (!MenuPanel[2].activeSelf)
        {
            MenuPanel[2].SetActive(true);
        }
        if (MenuPanel[3].activeSelf)
        {
            MenuPanel[3].SetActive(false);
        }
        if (MenuPanel[4].activeSelf)
        {
            MenuPanel[4].SetActive(false);
        }
        AdsManager.Instance.ShowBannerAtTop();
        AdsManager.Instance.ShowUnityAdmob();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Each outcome awards 300 points plus 20 per collected item. For example, 7 items add 440 to
    /// the saved total.
    /// </summary>
    void CalculatePoints()
    {
        PlayerPrefs.SetInt("TotalPoints", PlayerPrefs.GetInt("TotalPoints") + 300 + HurdleCont.Collected * 20);
    }

    /// <summary>
    /// Runs through Invoke 2 seconds after completion and shows panel 3; it does not change
    /// timeScale.
    /// </summary>
    public void LevelCompleted()
    {
        Music.GetComponent<AudioSource>().mute = true;
        if (MenuPanel[0].activeSelf)
        {
            MenuPanel[0].SetActive(false);
        }
        if (MenuPanel[1].activeSelf)
        {
            MenuPanel[1].SetActive(false);
        }
        if (MenuPanel[2].activeSelf)
        {
            MenuPanel[2].SetActive(false);
        }
        if (!MenuPanel[3].activeSelf)
        {
            MenuPanel[3].SetActive(true);
        }
        if (MenuPanel[4].activeSelf)
        {
            MenuPanel[4].SetActive(false);
        }
        AdsManager.Instance.ShowUnityAdmob();
        AdsManager.Instance.ShowBannerAtTop();

    }
    public void MainMenu()
    {
        // The time scale carries over across scene loads, so it is reset to 1 before leaving a
        // paused or failed level.
        Time.timeScale = 1;
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        LoadingPanel();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        AdsManager.Instance.ShowUnityAdmob();
        AdsManager.Instance.HideBanner();

    }
    public void Restart()
    {
        Time.timeScale = 1;
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        // This reloads the current scene, and Start then resets the level state.
        UnityEngine.SceneManagement.SceneManager.LoadScene(Application.loadedLevel);
        AdsManager.Instance.HideBanner();

    }
    public void NextLevel()
    {
        Time.timeScale = 1;
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        LoadingPanel();
        // NextMission is set to 1 before loading scene 0.
        PlayerPrefs.SetInt("NextMission", 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);

    }
    public void QuitYes()
    {
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        Application.Quit();
    }
    public void QuitNo()
    {
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
    }

    /// <summary>
    /// Each Down/Up pair sets a flag on press and clears it on release; FixedUpdate applies the
    /// effect every step while the flag is set.
    /// </summary>
    public void SpeedDown()
    {
        SpeedCheck = true;
    }
    public void SpeedUp()
    {
        SpeedCheck = false;
    }
    public void DecelerateDown()
    {
        DecelerateCheck = true;
    }
    public void DecelerateUp()
    {
        DecelerateCheck = false;
    }
    public void BrakeDown()
    {
        BrakeCheck = true;
    }
    public void BrakeUp()
    {
        BrakeCheck = false;
    }

    public void TurnRightDown()
    {
        TurnRightCheck = true;
    }
    public void TurnRightUp()
    {
        TurnRightCheck = false;
    }
    public void TurnLeftDown()
    {
        TurnLeftCheck = true;
    }
    public void TurnLeftUp()
    {
        TurnLeftCheck = false;
    }
    /// <summary>
    /// Steering switches at once, and the turn buttons are shown or hidden with it, as Start does.
    /// </summary>
    public void ControlTransfer()
    {
        ButtonClick.GetComponent<AudioSource>().PlayOneShot(Button, 1);
        // A stored value other than 0 or 1 is left unchanged, and the buttons stay visible because
        // the test is != 1.
        if (PlayerPrefs.GetInt("TiltCont") == 0)
        {
            PlayerPrefs.SetInt("TiltCont", 1);
        }
        else if (PlayerPrefs.GetInt("TiltCont") == 1)
        {
            PlayerPrefs.SetInt("TiltCont", 0);
        }
        Button1.SetActive(PlayerPrefs.GetInt("TiltCont") != 1);
        Button2.SetActive(PlayerPrefs.GetInt("TiltCont") != 1);
    }
    /// <summary>
    /// This hides panels 0 to 4 and shows panel 5 before a scene load.
    /// </summary>
    public void LoadingPanel()
    {
        if (MenuPanel[0].activeSelf)
        {
            MenuPanel[0].SetActive(false);
        }
        if (MenuPanel[1].activeSelf)
        {
            MenuPanel[1].SetActive(false);
        }
        if (MenuPanel[2].activeSelf)
        {
            MenuPanel[2].SetActive(false);
        }
        if (MenuPanel[3].activeSelf)
        {
            MenuPanel[3].SetActive(false);
        }
        if (MenuPanel[4].activeSelf)
        {
            MenuPanel[4].SetActive(false);
        }
        if (!MenuPanel[5].activeSelf)
        {
            MenuPanel[5].SetActive(true);
        }
    }
}
