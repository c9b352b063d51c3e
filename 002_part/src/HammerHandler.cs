using UnityEngine;

/// <summary>
/// Rock-breaking stage. While the hammer overlaps a "Rock" collider, the rock fades, soil appears,
/// and soil alpha drives the progress bar.
/// </summary>
public class HammerHandler : MonoBehaviour
{
    public GameObject hammerVisualCue;          // Visual Cue for hammer
    public GameObject nextItemVisualCue;        // Visual Cue for next item
    public UISprite hammerSprite;               // Hammer Texture
    public TweenScale nextItemTween;            // Next Item Tween
    public GameObject rockParticle;             // Particles
    public UISprite rock;                       // Rock texture
    public UISprite soil;                       // Soil texture
    public UIProgressBar toolProgress;          // Progress bar

    private bool isWorkUnfinished = true;       // Cleared once the rock is broken
    private TweenScale hammerTweenScale;        // TweenScale comp of Hammer

    #region --START METHOD, GETS COMPONENTS --
    // Method to initialize values
    void Start()
    {
        hammerTweenScale = GetComponent<TweenScale>();
    }
    #endregion

    #region -- UPDATE METHOD, HANDLES COLLISIONS AND UI CHANGES --
    // Method to update state
    void Update()
    {
        // Handles UI on Progress change completion
        if (isWorkUnfinished)
        {
            // 0.99 is used instead of 1 because soil alpha climbs in 0.001 float steps. Clearing
            // isWorkUnfinished makes this completion block run only once.
            if (toolProgress.value >= 0.99f)
            {
                isWorkUnfinished = false;
                GetComponent<TweenRotation>().enabled = false;
                transform.localEulerAngles = Vector3.zero;
                hammerSprite.spriteName = "Hammer-button";
                hammerSprite.MakePixelPerfect();
                collider.enabled = false;
                nextItemTween.collider.enabled = true;
                nextItemTween.enabled = true;
                nextItemVisualCue.SetActive(true);
                // OnPress(false) resets the sprite and rotation. Its DisableHammerTween already
                // sees progress at or above 0.99 and turns the scale tween off.
                OnPress(false);
                hammerTweenScale.enabled = false;

                // Play Shimmer Sound of done work
                SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Shimmer, false);

                // Emit Particles
                Singleton<EmitParticles>.Instance.EmitStarParticles(Vector3.zero);
            }
        }
    }
    #endregion

    #region -- ON MOUSE EVENT METHODS --
    // Method to handle drag event
    void OnDrag()
    {
        // Each drag resets the spring's target to (-180, 0, 0).
        GetComponent<SpringPosition>().target = Vector3.right * -180;
    }

    // Method to handle collision if pressed and collided with rock
    void OnTriggerStay(Collider collidedObject)
    {
        if (isWorkUnfinished)
        {
            if (collidedObject.transform.tag.Equals("Rock"))
            {
                if (toolProgress.value < 1)
                {
                    GetComponent<TweenRotation>().enabled = true;
                    // Progress is taken from soil alpha before this step adds to it, so it trails
                    // by 0.001. Starting from soil alpha 0, about 990 physics steps of contact
                    // reach 0.99.
                    toolProgress.value = soil.alpha;
                    rock.alpha -= 0.001f;
                    soil.alpha += 0.001f;
                }
            }
        }
    }

    // Method to handle hammer trigger entry
    void OnTriggerEnter(Collider collidedObject)
    {
        if (isWorkUnfinished)
        {
            if (collidedObject.transform.tag.Equals("Rock"))
            {
                if (toolProgress.value < 1)
                {
                    // Play Hammer Sound
                    SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Hammer, true);

                    // Each new hit restarts the swing rotation from its start, and the idle scale
                    // pulse stops while hitting.
                    GetComponent<TweenRotation>().ResetToBeginning();
                    hammerTweenScale.enabled = false;
                }
            }
        }
    }

    // Method to handle hammer collider on exit
    void OnTriggerExit()
    {
        // This stops the looping hammer sound on any trigger exit.
        SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);

        GetComponent<TweenRotation>().enabled = false;
    }

    // Method to handle hammer on click event
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            hammerVisualCue.SetActive(false);
            hammerSprite.spriteName = "Hammer";
            hammerSprite.MakePixelPerfect();
        }
        else
        {
            hammerSprite.spriteName = "Hammer-button";
            hammerSprite.MakePixelPerfect();
            transform.localEulerAngles = Vector3.zero;

            // Disable Hammer Scale Tween according to work progress
            DisableHammerTween();

            SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);
        }
    }
    #endregion

    #region -- PRIVATE METHODS --
    // Method to disable Hammer Tween
    private void DisableHammerTween()
    {
        // On release, the scale pulse returns only while the work is unfinished.
        if (toolProgress.value < 0.99f)
            hammerTweenScale.enabled = true;
        else
            hammerTweenScale.enabled = false;
    }
    #endregion
}
