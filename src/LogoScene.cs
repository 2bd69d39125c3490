/*
 * Fades the logo in, then loads scene index 1 once the game's running time, measured from startup,
 * passes the duration.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour
{
    public float duration;
    public float fadeInDuration;
    
    public Image logo;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine("LogoSeq");    
    }
	
    IEnumerator LogoSeq()
    {
        // Forces the alpha to zero at once, so the next fade starts from fully transparent.
        logo.CrossFadeAlpha(0.0f, 0.0f, true);
        logo.CrossFadeAlpha(1.0f, fadeInDuration, true);
        while (Time.time < duration)
        {
            yield return null;
        }
        SceneManager.LoadScene(1);
    }
}
