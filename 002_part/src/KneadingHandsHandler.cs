/*
 * Turns repeated entries of a Hands-tagged collider into dough progress in two phases. First the
 * unready dough fades in while the water fades; then the unready dough crossfades into ready dough
 * as the water keeps fading. Each alpha step sets the bar to one minus the water alpha. Once ready
 * dough is fully opaque, the next entry ends the task.
 */
using UnityEngine;

public class KneadingHandsHandler : MonoBehaviour
{
    public GameObject handsVisualCue;                   // Visual Cue for Hands
    public UISprite doughNotReadyTexture;
    public UISprite doughReadyTexture;
    public UISprite waterTexture;
    public GameObject DoughCompletePopUp;
    public UIProgressBar toolProgress;

    private bool isFirstPhase = true;                   // Cleared when the crossfade to ready dough starts

    private UIDragObject handsDrag;

    #region --START METHOD, SETS INITIAL VALUES --
    // Method to Initialize when object active
    void Start()
    {
        toolProgress.value = 0;
        handsDrag = GetComponent<UIDragObject>();
    }
    #endregion

    #region -- ON COLLISION METHOD, HANDLES UI CHANGES AND TEXTURE ALPHA VALUE --
    // Method to handle collision
    void OnTriggerEnter(Collider collidedObject)
    {
        if (collidedObject.transform.tag.Equals("Hands"))
        {
            handsVisualCue.SetActive(false);
            // The completion check runs before the alpha steps, so it fires on the entry after
            // ready dough reaches 1, and only if DoughCompletePopUp is set.
            if (doughReadyTexture.alpha >= 1)
            {
                if (DoughCompletePopUp != null)
                {
                    SoundManager.Instance.StopAudioSource(SoundManager.Instance.sfxAudioSource);
                    // Play Shimmer Sound of done work
                    SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.Shimmer, false);

                    Singleton<EmitParticles>.Instance.EmitStarParticles(Vector3.zero);

                    collidedObject.collider.enabled = false;

                    GameConstants.Instance.Dough_Already_Made = true;

                    handsDrag.enabled = false;

                    DoughCompletePopUp.SetActive(true);
                }
            }

            // If water starts at 1 and both dough textures at 0, about 20 entries fill the unready
            // dough and leave the bar at 0.5; about 20 more in the second phase bring water to 0
            // and the bar to 1.
            if (isFirstPhase && doughNotReadyTexture.alpha < 1)
            {
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.HandRubbing, false);
                doughNotReadyTexture.alpha += 0.05f;
                waterTexture.alpha -= 0.025f;
                toolProgress.value = 1 - waterTexture.alpha;
            }
            else if (doughReadyTexture.alpha < 1)
            {
                // isFirstPhase latches false, so phase one never resumes once the crossfade to ready
                // dough starts.
                isFirstPhase = false;
                SoundManager.Instance.PlaySFXClip(SoundManager.SoundClipName.HandRubbing, false);
                waterTexture.alpha -= 0.025f;
                doughNotReadyTexture.alpha -= 0.05f;
                doughReadyTexture.alpha += 0.05f;
                toolProgress.value = 1 - waterTexture.alpha;
            }
        }
    }
    #endregion
}
