/*
 * Shows one tutorial popup after delayTime runs out and plays its in/out animation. stopAnimation
 * either freezes the whole game and pauses audioSource or stops only this popup's animation,
 * depending on stopsGameplay; exit undoes the same choice. While frozen, a real-time countdown of
 * _readTime runs down. When it ends, the tutorial key is marked ready in PlayerPrefs and a Fire1
 * press closes the popup.
 */
using System;
using UnityEngine;

public class TutorialPopup : MonoBehaviour
{
    public static string TUTORIAL_IN_OUT = "TutorialInOut";
    public static string TUTORIAL_IN_OUT_CENTER = "TutorialInOutCenter";

    /// <summary>
    /// Real-time stamps are used because Time.deltaTime is zero while Time.timeScale is 0.
    /// </summary>
    private float _timeAtLastFrame;
    private float _timeAtCurrentFrame;
    private float deltaTime;
    private string _currentAnimation = System.String.Empty;
   
    public float delayTime;
    public bool hasStarted;
    public string tutorialKey;
    public bool stopsGameplay = true;
    public AudioSource audioSource;
    public exSprite icon;
    private bool _audioPaused = false;
    
    /// <summary>
    /// Seconds the paused popup must stay up before a tap can close it.
    /// </summary>
    private float _readTime = 0.66f;

    void Start()
    {
        if (this._currentAnimation == System.String.Empty)
        {
            this._currentAnimation = TUTORIAL_IN_OUT;
        }
    }

    void Update()
    {
        // delayTime counts scaled time, so it does not run down while the game is paused.
        this.delayTime -= Time.deltaTime;

        if (this.delayTime < 0)
        {
            if (this.hasStarted == false)
            {
                this.hasStarted = true;
                this.animation.Play(this._currentAnimation);
            }

            _timeAtCurrentFrame = Time.realtimeSinceStartup;
            deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
            _timeAtLastFrame = _timeAtCurrentFrame;

            // Covers both ways stopAnimation can pause: a global time scale of zero, or this
            // animation's speed at zero.
            if (Time.timeScale == 0 || this.animation[this._currentAnimation].speed == 0)
            {
                this._readTime -= deltaTime;

                if (this._readTime < 0)
                {
                    // Writes "<tutorialKey>_ready" only once.
                    if (!PlayerPrefs.HasKey(this.tutorialKey + "_ready"))
                    {
                        PlayerPrefs.SetInt(this.tutorialKey + "_ready", 1);
                    }
                    
                    if (Input.GetButtonDown("Fire1"))
                    {
                        // Disabling the component stops Update, so the tap is handled only once.
                        this.enabled = false;
                        this.exit();
                    }
                }
            }
        }
    }

    public void exit()
    {
        if (this.stopsGameplay == true)
        {
            Time.timeScale = 1;

            if (this._audioPaused == true)
            {
                this.audioSource.Play();
            }
        }
        else
        {
            this.animation[this._currentAnimation].speed = 1;
        }

    }

    public void stopAnimation()
    {
        if (this.stopsGameplay == true)
        {
            Time.timeScale = 0;

            // _audioPaused records whether audio was actually playing, so exit resumes it only in
            // that case.
            if (this.audioSource.isPlaying == true)
            {
                this.audioSource.Pause();
                this._audioPaused = true;
            }
            else
            {
                this._audioPaused = false;
            }
        }
        else
        {
            this.animation[this._currentAnimation].speed = 0;
        }
    }
    
    public void setIcon(String iconName)
    {
        var iconIndex = this.icon.atlas.GetIndexByName(iconName);
        this.icon.SetSprite(this.icon.atlas, iconIndex);
    }

    public void setPosition(String pos)
    {
        // Only "center" changes anything. It must be set before the delay runs out for the first
        // Play to use the centred clip.
        if (pos == "center")
        {
            this._currentAnimation = TUTORIAL_IN_OUT_CENTER;
        }
    }
}
