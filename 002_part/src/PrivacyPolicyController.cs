/*
 * On first run, when the NotShowAgain flag is not 1 (a missing key reads as 0), the privacy policy
 * slides in, game sound is turned on and the flag is set. Clicking this object slides the policy
 * in again.
 */
using UnityEngine;

public class PrivacyPolicyController : MonoBehaviour
{
    public GameObject privacyPolicy;

    void Start()
    {
		if (PlayerPrefs.GetInt("NotShowAgain") != 1)
		{
			privacyPolicy.GetComponent<TweenPosition>().PlayForward();
			PlayerPrefs.SetInt("GameSound", 1);
			PlayerPrefs.SetInt("NotShowAgain", 1);
		}
    }

    void OnClick()
    {
		privacyPolicy.GetComponent<TweenPosition>().PlayForward();
    }
}
