using UnityEngine;

/// <summary>
/// Pot shaping. While held, the pot crossfades through nextPotStateSprites and the bar fills.
/// </summary>
public class PotMaking : MonoBehaviour
{
    public GameObject visualCue;                        // Make visual cue disappear on click
    public UI2DSprite[] nextPotStateSprites;            // Sprite for each state
    public UIProgressBar potMakingProgressBar;          // Progress Bar
    public GameObject proceedToFiringPopUp;             // Proceed to firing pop up

    private UI2DSprite currentPotSprite;                // Current Sprite of pot
    private UI2DSprite firstPotSprite;                  // Resetting current pot sprite starts from here
    private bool pressed;                               // Check clicked
    private int INDEX;                                  // Index to save current sprite

    #region -- START METHOD, SETS INITIAL VALUES --
    // Method to Initialize value
    void Start()
    {
        currentPotSprite = GetComponent<UI2DSprite>();
        firstPotSprite = currentPotSprite;
        INDEX = 0;
    }
    #endregion

    #region -- UPDATE METHOD, INCREMENTS ALPHA VALUE OF SPRITE --
    // Method to update state of current object
    void Update()
    {
        // pressed is true only while the pointer is held down (see OnPress).
        if (pressed)
        {
            // If opacity doesn't reach one
            if (nextPotStateSprites.Length > INDEX)
            {
                if (nextPotStateSprites[INDEX].alpha < 1)
                {
                    // Each frame the next state fades in at twice the current one's fade-out rate.
                    // A state takes about 167 frames to reach alpha 1.
                    currentPotSprite.alpha -= 0.003f;
                    nextPotStateSprites[INDEX].alpha += 0.006f;
                    nextPotStateSprites[INDEX].fillAmount += 0.006f;
                    // 1 / 0.001199 ≈ 834 held frames to fill the bar, which is about five states
                    // at 167 frames each.
                    potMakingProgressBar.value += 0.001199f;
                }
                else
                {
                    currentPotSprite.alpha = 0;
                    currentPotSprite = nextPotStateSprites[INDEX];
                    INDEX++;
                    firstPotSprite.alpha = 0.01f;
                }
            }

            // If progress value becomes one, pot is completed
            if (potMakingProgressBar.value == 1)
            {
                if (proceedToFiringPopUp != null)
                {
                    pressed = false;

                    // Play Shimmer Sound of done work
                    SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Shimmer, false);

                    // Emit Particles
                    Singleton<EmitParticles>.Instance.EmitStarParticles(proceedToFiringPopUp.transform.position);

                    proceedToFiringPopUp.SetActive(true);
                }
            }
        }
    }
    #endregion

    #region -- ON CLICK METHOD, SETS PRESSED VALUE --
    // Method to handle on click event
    void OnPress(bool isPressed)
    {
        // The visual cue is hidden on both press and release.
        pressed = isPressed;
        visualCue.SetActive(false);
    }
    #endregion
}
