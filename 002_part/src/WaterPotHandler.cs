using UnityEngine;

/// <summary>
/// Watering stage. Dropping the pot on "Soil" starts the pour, and water alpha drives the progress
/// bar.
/// </summary>
public class WaterPotHandler : MonoBehaviour
{
    public GameObject waterPotVisualCue;            // Visual Cue for water pot
    public GameObject nextItemVisualCue;            // Visual Cue for next item
    public TweenScale nextItemTween;                // Tween for next item
    public UISprite waterSprite;                    // UI Sprite of water that displays on pot animation
    public UIProgressBar toolProgress;              // UI Progress bar progress value

    /// <summary>
    /// Once set, releasing the pot no longer springs it back during the pour.
    /// </summary>
    private bool isCollided;                        // Flag which states dropped on soil or not
    private TweenScale waterPotTweenScale;          // Tween Scale of water pot

    #region -- START METHOD --
    // Method to initialize values
    void Start()
    {
        isCollided = false;
        waterPotTweenScale = GetComponent<TweenScale>();
    }
    #endregion

    #region -- WATER OPACITY CHANGE METHOD --
    // Method to handle opacity change of water
    public void ChangeWaterOpacity()
    {
        // This reschedules itself every 0.1 s. From alpha 0 it needs about 99 steps, roughly 9.9
        // s, to pass 0.99. Starting it twice doubles the rate.
        waterSprite.alpha += 0.01f;
        toolProgress.value = waterSprite.alpha;

        // 0.99 is used rather than 1 because alpha grows in 0.01 float steps.
        if (waterSprite.alpha >= 0.99f)
            StopWaterSplash();
        else
            Invoke("ChangeWaterOpacity", 0.1f);
    }

    #endregion

    #region -- ON TWEEN COMPLETION METHODS --
    // Call back method on completion of water tween
    public void StopWaterSplash()
    {
        // Child 0 is the splash shown during the pour. The pot returns to upright at 144×154 and
        // springs back.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.localEulerAngles = Vector3.zero;
        GetComponent<UISprite>().height = 154;
        GetComponent<UISprite>().width = 144;
        GetComponent<SpringPosition>().enabled = true;
        nextItemTween.enabled = true;
        nextItemTween.collider.enabled = true;
        nextItemVisualCue.SetActive(true);
        // Enables the next tool and the soil collider only after watering ends.
        waterSprite.collider.enabled = true;

        SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);

        // Play shimmer sound for done work
        SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Shimmer, false);

        // Emit Particles
        Singleton<EmitParticles>.Instance.EmitStarParticles(Vector3.zero);
    }

    // Call back method on completion of pot rotation tween
    public void EnableRotationTween()
    {
        GetComponent<TweenRotation>().ResetToBeginning();
        GetComponent<TweenRotation>().PlayForward();
        transform.GetChild(0).gameObject.SetActive(true);
        ChangeWaterOpacity();

        // This sound loops until StopWaterSplash stops the sfx source.
        SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.WaterPot, true);
    }

    // Call back method on completion of pot movement tween
    public void EnablePositionTween()
    {
        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
    }
    #endregion

    #region -- ON COLLISION AND MOTION EVENTS --
    // Method to handle pot drop on soil
    void OnTriggerEnter(Collider collidedObject)
    {
        if (collidedObject.transform.tag.Equals("Soil"))
        {
            if (toolProgress.value < 1)
            {
                // Disabling its own collider and drag makes the drop trigger only one pour.
                isCollided = true;
                collider.enabled = false;
                waterPotTweenScale.enabled = false;
                GetComponent<UIDragObject>().enabled = false;
                GetComponent<SpringPosition>().enabled = false;
                GetComponent<TweenPosition>().enabled = true;
            }
        }
    }

    // Method to handle pot behavior
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            waterPotVisualCue.SetActive(false);
            GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (!isCollided)
        {
            GetComponent<SpringPosition>().enabled = true;
        }
    }
    #endregion
}
