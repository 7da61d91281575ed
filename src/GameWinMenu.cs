/*
 * Runs the level-complete screen entirely from Start. It detaches itself from its parent, stops
 * the car whistle and hides the tip. It then places the buttons at their hidden x, flattens the
 * background and stars, reads the grade and stores it if it beats the saved one. One HOTween
 * Sequence then grows the background, pops one star per grade point with a rising-pitch sound, and
 * slides in the buttons at times offset by the grade. Next level, reset, level chooser and start
 * screen are reached through the buttons' OnClick handlers.
 */
using Holoville.HOTween;
using UnityEngine;

public class GameWinMenu : MonoBehaviour
{
    public tk2dSprite[] stars;

    public GameObject menubg;

    public tk2dUIItem nextButton;
    public tk2dUIItem backButton;
    public tk2dUIItem resetButton;
    public tk2dUIItem chooseButton;
    public float showtime;
    public AudioSource starSound;
    public AudioSource winSound;
    /// <summary>
    /// Index pairs: [0] next, [1] reset, [2] choose, [3] back; .y is the hidden x set in Start, .x
    /// the shown x that the sequence tweens to.
    /// </summary>
    public Vector2[] tweenVector;

    public Vector3 tempPosition;

    public AudioSource menuChange;

    private int grade;
    private float m_time = 0.5f;
    public GameObject loadingPlayerPrefs;

    private void OnEnable()
    {
        // Paired with the removals in OnDisable, so re-enabling does not add duplicate handlers.
        chooseButton.OnClick += GameData.LoadChooseLevel;
        backButton.OnClick += GameData.LoadStartSurface;
    }

    private void OnDisable()
    {
        chooseButton.OnClick -= GameData.LoadChooseLevel;
        backButton.OnClick -= GameData.LoadStartSurface;
    }

    private void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    private void LoadStartSuiface()
    {
        Application.LoadLevel("StartSurface");
    }

    private void SaveGrade()
    {
        // Debug builds keep their records under a separate key prefix, so they never overwrite
        // normal saves.
        if (GameData.isDebugVersion)
        {
            // The default of -1 lets a first win with grade 0 still be saved; later only a
            // strictly higher grade overwrites, e.g. stored 1 and grade 2 writes 2, while grade 1
            // leaves it.
            if (grade > PlayerPrefs.GetInt("DebugLevel" + GameData.currentLevel, -1))
            {
                PlayerPrefs.SetInt("DebugLevel" + GameData.currentLevel, grade);
            }
        }
        else
        {
            if (grade > PlayerPrefs.GetInt("Level" + GameData.currentLevel, -1))
            {
                PlayerPrefs.SetInt("Level" + GameData.currentLevel, grade);
            }
        }
    }

    private void Start()
    {
        // Setting the parent to null keeps the current world position, and later parent movement
        // no longer carries the menu.
        transform.parent = null;
        GameObject prefab = Resources.Load("housead") as GameObject;
        Instantiate(prefab);

        Car.GetInstance().StopWhistle();
        GameMain.GetInstance().HideTip();
        // These two handlers are added here and never removed in the code shown, unlike the pair
        // in OnEnable.
        resetButton.OnClick += OnReset;
        nextButton.OnClick += this.OnNextLevel;
        this.tempPosition = this.nextButton.transform.localPosition;
        tempPosition.x = tweenVector[0].y;
        this.nextButton.transform.localPosition = tempPosition;

        this.tempPosition = this.resetButton.transform.localPosition;
        tempPosition.x = tweenVector[1].y;
        this.resetButton.transform.localPosition = tempPosition;

        this.tempPosition = this.chooseButton.transform.localPosition;
        tempPosition.x = tweenVector[2].y;
        this.chooseButton.transform.localPosition = tempPosition;

        this.tempPosition = this.backButton.transform.localPosition;
        tempPosition.x = tweenVector[3].y;
        this.backButton.transform.localPosition = tempPosition;

        // The background and every star start with a y scale of 0 and are grown to full scale by
        // the sequence.
        tempPosition = Vector3.one; tempPosition.y = 0f;
        menubg.transform.localScale = tempPosition;

        menuChange.volume = GameData.soundValue;

        // The grade decides how many star tweens are appended and shifts every button's insert
        // time.
        grade = GameData.GetCurrentGrade();
        Debug.Log("Grade : " + grade.ToString());
        this.m_time = 0.5f;
        tempPosition = Vector3.one; tempPosition.y = 0f;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].transform.localScale = tempPosition;
        }
        // The record is saved before any animation runs, so leaving the screen early still keeps
        // it.
        SaveGrade();
        Sequence mySequence = new Sequence();

        // Appended tweens play back to back at 0.4 s each: background 0 to 0.4 s, then stars; with
        // grade 3 the last star ends at 1.6 s.
        mySequence.Append(HOTween.To(menubg.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(PlayEffect)));
        // Grade 0, or any value outside 1 to 3, adds no stars; grade 3 needs at least three
        // entries in stars.
        switch (grade)
        {
            case 0:
                break;

            case 1:
                // Each star gets its own callback, so the star sound rises in pitch from 1.0 to
                // 1.2 to 1.6.
                mySequence.Append(HOTween.To(stars[0].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play1)));
                break;

            case 2:
                mySequence.Append(HOTween.To(stars[0].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play1)));
                mySequence.Append(HOTween.To(stars[1].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play2)));
                break;

            case 3:
                mySequence.Append(HOTween.To(stars[0].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play1)));
                mySequence.Append(HOTween.To(stars[1].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play2)));
                mySequence.Append(HOTween.To(stars[2].gameObject.transform, this.m_time * 0.8f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBounce).OnComplete(Play3)));
                break;

            default:
                break;
        }
        this.tempPosition = this.backButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[3].x;
        // Insert places tweens at absolute sequence times instead of after the stars. Back sits at
        // m_time*grade, and choose, reset and next follow 0.5, 0.75 and 1.0 s later; for grade 2
        // that is 1.0, 1.5, 1.75 and 2.0 s, and each tween also carries its own Delay.
        mySequence.Insert(this.m_time * grade, HOTween.To(this.backButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).Ease(EaseType.EaseOutBounce).OnComplete(PlayEffect)));
        this.tempPosition = this.chooseButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[2].x;
        mySequence.Insert(this.m_time * grade + m_time, HOTween.To(this.chooseButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).Ease(EaseType.EaseOutBounce).OnComplete(PlayEffect).Delay(this.m_time * 0.5f)));
        this.tempPosition = this.resetButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[1].x;
        mySequence.Insert(this.m_time * grade + m_time * 1.5f, HOTween.To(this.resetButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).Ease(EaseType.EaseOutBounce).OnComplete(PlayEffect).Delay(this.m_time * 1.5f)));
        this.tempPosition = this.nextButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[0].x;
        mySequence.Insert(this.m_time * grade + m_time * 2f, HOTween.To(nextButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).Ease(EaseType.EaseOutBounce).OnComplete(PlayEffect).Delay(this.m_time * 2.5f)));

        // Nothing happens on screen until Play; the tweens above are only queued.
        mySequence.Play();
    }

    public void ShowButton()
    {
    }

    public void OnNextLevel()
    {
        // Disabling the item blocks a second click, which would otherwise increment the level
        // twice.
        this.nextButton.enabled = false;
        GameData.currentLevel++;
        // Past the last level this loads the level chooser instead.
        if (GameData.currentLevel > GameData.totalLevel)
        {
            GameData.LoadChooseLevel();
            return;
        }
        // currentLevel - 1 after the increment is the level just finished.
        ParkingLotsControl.GetInstance().FreshLoadLevel(GameData.currentLevel - 1);
        GameData.InstantiateLoading(new Vector3(-12.13993f, -27.93769f, -4f));
        StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
    }

    public void Play1()
    {
        if (GameData.isOnSound)
        {
            this.starSound.pitch = 1.0f;
            this.starSound.volume = GameData.soundValue;
            // Stop then Play restarts the clip, so consecutive stars each sound from the start.
            this.starSound.Stop();
            this.starSound.Play();
        }
    }

    public void Play2()
    {
        if (GameData.isOnSound)
        {
            this.starSound.pitch = 1.2f;
            this.starSound.volume = GameData.soundValue;
            this.starSound.Stop();
            this.starSound.Play();
        }
    }

    public void Play3()
    {
        if (GameData.isOnSound)
        {
            this.starSound.pitch = 1.6f;
            this.starSound.volume = GameData.soundValue;
            this.starSound.Stop();
            this.starSound.Play();
        }
    }

    public void PlayEffect()
    {
        if (GameData.isOnSound)
        {
            this.menuChange.Stop();
            this.menuChange.pitch = 1f;
            this.menuChange.Play();
        }
    }

    public void PlayEffect1()
    {
        if (GameData.isOnSound)
        {
            this.menuChange.Stop();
            this.menuChange.pitch = 1.3f;
            this.menuChange.Play();
        }
    }

    public void PlayEffect2()
    {
        if (GameData.isOnSound)
        {
            this.menuChange.Stop();
            this.menuChange.pitch = 1.6f;
            this.menuChange.Play();
        }
    }

    public void PlayEffect3()
    {
        if (GameData.isOnSound)
        {
            this.menuChange.Stop();
            this.menuChange.pitch = 1.9f;
            this.menuChange.Play();
        }
    }

    private void OnReset()
    {
        // GameData.Reset runs before reloading the current scene by name, so the replay starts
        // from reset data.
        GameData.Reset();
        Application.LoadLevel(Application.loadedLevelName);
    }

    private void Update()
    {
    }
}
