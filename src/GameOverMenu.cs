/*
 * Shows the game-over panel once GameData.isGameOver turns true. Start moves every button and the
 * tip text to its hidden x and flattens the background. Update then runs Show only once, and if
 * background music is on it schedules the game-over sound. Show grows the background first; that
 * tween's start makes the whole panel visible and sets GameData.isStop. The tip and the three
 * buttons then slide in on staggered delays, each with a click sound. Other code reaches the panel
 * through the static GetInstance, for example to set the tip text before the flag is raised.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class GameOverMenu : MonoBehaviour
{
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dSprite textSprit;
    public AudioSource gameOverSound;
    public bool isOn;
    /// <summary>
    /// Index pairs: [0] retry, [1] choose, [2] back, [3] tip; each .y is the hidden x that Start
    /// applies, each .x the shown x that Show tweens to.
    /// </summary>
    public Vector2[] tweenVector;

    public Vector3 tempPosition;

    public AudioSource menuChange;
    /// <summary>
    /// Awake overwrites this, so GetInstance returns null before any menu has awoken and returns
    /// the most recently awoken one afterwards.
    /// </summary>
    private static GameOverMenu instance;
    public GameObject menubg;
    public GameObject collider;

    private float m_time = 0.5f;
    public tk2dTextMesh gameoverTip;

    public static GameOverMenu GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Every handler added here is removed in OnDisable, so re-enabling the object does not
        // stack duplicate subscriptions.
        this.backButton.OnClick += GameData.LoadStartSurface;
        this.retryButton.OnClick += this.OnRetry;
        this.chooseButton.OnClick += GameData.LoadChooseLevel;
    }

    private void OnDisable()
    {
        this.backButton.OnClick -= GameData.LoadStartSurface;
        this.retryButton.OnClick -= this.OnRetry;
        this.chooseButton.OnClick -= GameData.LoadChooseLevel;
    }

    private void Start()
    {
        // Zero x/y scale keeps the panel invisible until StartShowGameOverMenu restores it when the
        // background tween starts.
        transform.localScale = new Vector3(0f, 0f, 1f);
        // Only x changes; y and z keep their scene values, so items slide in horizontally.
        this.tempPosition = this.retryButton.transform.localPosition;
        tempPosition.x = tweenVector[0].y;
        this.retryButton.transform.localPosition = tempPosition;

        this.tempPosition = this.chooseButton.transform.localPosition;
        tempPosition.x = tweenVector[1].y;
        this.chooseButton.transform.localPosition = tempPosition;

        this.tempPosition = this.backButton.transform.localPosition;
        tempPosition.x = tweenVector[2].y;
        this.backButton.transform.localPosition = tempPosition;

        this.tempPosition = this.gameoverTip.gameObject.transform.localPosition;
        tempPosition.x = tweenVector[3].y;
        this.gameoverTip.gameObject.transform.localPosition = tempPosition;

        // With a y scale of 0 the background is flat, and Show grows it to full height.
        tempPosition = Vector3.one; tempPosition.y = 0f;
        menubg.transform.localScale = tempPosition;

        menuChange.volume = GameData.soundValue;
    }

    private void OnRetry()
    {
        GameData.InstantiateLoading(new Vector3(-12.13993f, -27.93769f, -4f));
        StartCoroutine(GameData.WaitAndLoadLevel(1.2f));
    }

    private void Update()
    {
        // isOn latches because isGameOver stays true, so Show and the sound scheduling run only on
        // the first frame.
        if (GameData.isGameOver && !this.isOn)
        {
            this.Show();
            this.isOn = true;
            if (GameData.isOnBgm)
            {
                // This iTween call is used for its oncomplete, which calls PlayGameOverSound by
                // name after the 0.5 s run.
                Hashtable args = iTween.Hash("name", "playGameOverSound", "time", 0.5, "oncomplete", "PlayGameOverSound");
                iTween.MoveTo(gameObject, args);
            }
        }
    }

    public void PlayGameOverSound()
    {
        this.gameOverSound.volume = GameData.bgmValue;
        this.gameOverSound.loop = false;
        this.gameOverSound.Play();
    }

    public void Show()
    {
        GameObject prefab = Resources.Load("housead") as GameObject;
        Instantiate(prefab);

        GameMain.GetInstance().HideTip();
        this.collider.transform.localScale = Vector3.one;
        // The background takes half of m_time (0.25 s), and its OnPlay hook restores the panel's
        // scale as that tween starts.
        HOTween.To(menubg.transform, this.m_time * 0.5f, new TweenParms().Prop("localScale", Vector3.one).OnPlay(StartShowGameOverMenu));
        // Each Prop call takes its own copy of tempPosition because Vector3 is a struct, so
        // reusing the field for the next item leaves earlier targets unchanged.
        this.tempPosition = this.gameoverTip.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[3].x;
        // Delays step by 0.25 s: tip 0.25, back 0.5, choose 0.75, retry 1.0, each bouncing in over
        // 0.5 s with the click sound at start.
        HOTween.To(gameoverTip.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).OnPlay(this.PlayEffect).Ease(EaseType.EaseOutBounce).Delay(this.m_time * 0.5f));

        this.tempPosition = this.backButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[2].x;
        HOTween.To(this.backButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).OnPlay(this.PlayEffect).Ease(EaseType.EaseOutBounce).Delay(this.m_time * 1f));

        this.tempPosition = this.chooseButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[1].x;
        HOTween.To(this.chooseButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).OnPlay(this.PlayEffect).Ease(EaseType.EaseOutBounce).Delay(this.m_time * 1.5f));

        this.tempPosition = this.retryButton.gameObject.transform.localPosition;
        this.tempPosition.x = tweenVector[0].x;
        HOTween.To(this.retryButton.transform, this.m_time, new TweenParms().Prop("localPosition", this.tempPosition).OnPlay(this.PlayEffect).Ease(EaseType.EaseOutBounce).Delay(this.m_time * 2f));
    }

    private void StartShowGameOverMenu()
    {
        gameObject.transform.localScale = Vector3.one;
        GameData.isStop = true;
    }

    public void SetGameOverTip(string result)
    {
        this.gameoverTip.text = result;
        this.gameoverTip.Commit();
    }

    public void PlayEffect()
    {
        if (GameData.isOnSound)
        {
            // Stop before Play restarts the click, so quickly overlapping tweens each give a fresh
            // sound.
            this.menuChange.Stop();
            this.menuChange.pitch = 1.0f;
            this.menuChange.Play();
        }
    }
}
