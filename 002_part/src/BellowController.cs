using UnityEngine;

/// <summary>
/// Firing stage. While the bellows run, the pot crossfades through nextBakedPotTextures. Stopping
/// while texture 1 is full and texture 2 is still faint counts as a success. The last texture means
/// the pot cracked.
/// </summary>
public class BellowController : MonoBehaviour
{

    public UITexture[] nextBakedPotTextures;            // List of next baked state textures
    public UITexture redOvenTexture;                    // Red oven temperature texture

    public UI2DSpriteAnimation bellowAnimation;                 // Red Bellow animation
    public GameObject potBakeFailurePopUp;          // PopUp on Pot breaking
    public GameObject potBakeSuccessPopUp;          // PopUp on Pot baking success
    public ParticleEmitter bellowSmokeParticles;    // Smoke Emmiter Particles
    public Transform heatMeterNeedle;               // Needle of heat meter

    private UITexture currentPotTexture;            // Pot Texture
    private bool pressed;                           // Checker for animation
    private int INDEX;                              // Index for textures
    /// <summary>
    /// Success reads entries 1 and 2 (BAKED_POT_INDEX + 1), so nextBakedPotTextures needs at least
    /// three entries.
    /// </summary>
    private int BAKED_POT_INDEX = 1;                // Baked pot index

    #region -- START METHOD, SET INITIAL VALUES --
    // Method to Initialize values
    void Start()
    {
        pressed = false;
        // Texture 0 is the pot shown before firing, and INDEX starts at 1 so the first fade is
        // into texture 1.
        currentPotTexture = nextBakedPotTextures[0];
        INDEX = 1;
    }
    #endregion

    #region -- UPDATE METHOD, HANDLES TEXTURE CHANGE AND COLLISIONS --
    // Method to update state per frame
    void Update()
    {
        if (pressed)
        {
            // Controls needle and oven red texture
            if ((heatMeterNeedle.localEulerAngles.z <= 60) || (heatMeterNeedle.localEulerAngles.z >= 300))
            {
                heatMeterNeedle.localEulerAngles += Vector3.back * 0.5f;
                redOvenTexture.alpha += 0.01f;
            }

            // Handles texture change
            if (INDEX < nextBakedPotTextures.Length - 1)
            {
                // At 0.0084 per frame a texture goes from 0 to 1 in about 120 frames.
                if (nextBakedPotTextures[INDEX].alpha < 1)
                    nextBakedPotTextures[INDEX].alpha += 0.0084f;
                else
                {
                    // The previous texture is hidden only once the next is fully opaque, so the
                    // pot never shows a gap.
                    currentPotTexture.gameObject.SetActive(false);
                    currentPotTexture = nextBakedPotTextures[INDEX];
                    INDEX++;
                }
            }
            else
            {
                // Over-fired: the final texture is shown at once. Flipping pressed stops further
                // Update work, and the lines below pass false to the animation and smoke.
                currentPotTexture.gameObject.SetActive(false);
                nextBakedPotTextures[INDEX].gameObject.SetActive(true);
                pressed = !pressed;

                // Turn on animation and Smoke on play mode
                if (bellowAnimation != null && bellowSmokeParticles != null)
                {
                    bellowAnimation.enabled = pressed;
                    bellowSmokeParticles.emit = pressed;
                }
                // The collider is disabled so no further click can restart firing after the
                // result.
                collider.enabled = false;
                redOvenTexture.alpha = 0;

                // Play Mud Crack Sound on pot breaking
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.MudCrack, false);

                // Display Failure PopUp
                potBakeFailurePopUp.SetActive(true);
            }
        }
    }
    #endregion

    #region -- ON CLICK METHOD, CHANGES PRESSED VALUE AND PLAYS ANIMATION --
    // Method to handle on click event
    private void OnClick()
    {
        // Each click toggles between pumping and stopping. Only a stop is judged.
        pressed = !pressed;

        if (!pressed)
        {
            // This silences the looping bellow sound started on the previous click.
            SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);

            // Success window: texture 1 is visible above 0.85 alpha and texture 2 is at most 0.2.
            // Texture 2 gains 0.0084 per frame, so the window closes about 24 frames after it
            // starts fading.
            if (nextBakedPotTextures[BAKED_POT_INDEX].gameObject.activeInHierarchy &&
                (nextBakedPotTextures[BAKED_POT_INDEX].alpha > 0.85f && nextBakedPotTextures[BAKED_POT_INDEX + 1].alpha <= 0.2f))
            {
                // Play Celebration Sound on success
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Celebration, false);

                // Emit star particles
                Singleton<EmitParticles>.Instance.EmitStarParticles(potBakeSuccessPopUp.transform.position);

                SaveBakedPotToGallery();

                collider.enabled = false;

                // Display Success PopUp
                potBakeSuccessPopUp.SetActive(true);
            }
            else if (nextBakedPotTextures[BAKED_POT_INDEX + 1].gameObject.activeInHierarchy &&
                nextBakedPotTextures[BAKED_POT_INDEX + 1].alpha > 0.2f)
            {
                collider.enabled = false;

                // Play Mud Crack Sound on pot breaking
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.MudCrack, false);

                // Display Failure PopUp
                potBakeFailurePopUp.SetActive(true);
            }
        }
        else
        {
            SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Bellow, true);
        }

        // Turn on/off Animation and Smoke on Play/Pause state
        if (bellowAnimation != null && bellowSmokeParticles != null)
        {
            bellowAnimation.enabled = pressed;
            bellowSmokeParticles.emit = pressed;
            // The oven glow is cleared only on stop, and only when both animation and smoke are
            // assigned.
            redOvenTexture.alpha = pressed ? redOvenTexture.alpha : 0;
        }
    }
    #endregion

    #region -- SAVE BAKED POT TO USER GALLERY --
    // Method to save created pot to user gallery
    public void SaveBakedPotToGallery()
    {
        // Pot_Already_Made is cleared here so the crafting flags no longer mark a finished pot.
        GameConstants.Instance.Pot_Already_Made = false;

        int[] potIDs = DataProvider.GetGalleryPots();
        // This marks the chosen slot dirty. When no slot is free it returns 0, and slot 0 is
        // written.
        int selectedSlot = Singleton<GameManager>.Instance.GetNextAvailableSlot();
        // The four gallery arrays are parallel by slot index and must all be written for the same
        // slot.
        potIDs[selectedSlot] = GameConstants.Instance.Selected_Pot_ID;
        DataProvider.SetGalleryPots(potIDs);

        int[] potPatternIDs = DataProvider.GetGalleryPotsPatterns();
        // The new pot gets pattern id 50 and colour id 50, matching GameManager's selected*
        // defaults.
        potPatternIDs[selectedSlot] = 50;
        DataProvider.SetGalleryPotsPatterns(potPatternIDs);

        Color[] potColors = DataProvider.GetGalleryPotColors();
        potColors[selectedSlot] = Color.white;
        DataProvider.SetGalleryPotsColors(potColors);

        int[] potColorIds = DataProvider.GetGalleryPotColorsId();
        potColorIds[selectedSlot] = 50;
        DataProvider.SetGalleryPotsColorsId(potColorIds);
    }
    #endregion
}
