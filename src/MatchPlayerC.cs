/*
 * Plays the jump and footstep clips as one-shots through this GameObject's AudioSource, when
 * callers ask for them.
 */
using UnityEngine;
using UnityEngine.UI;
public class MatchPlayerC : MonoBehaviour
{
    public AudioClip FootSFX;
    public AudioClip JumpSFX;

    private AudioSource AS;
    void Start()
    {
        // This must run before either Play method is called, or AS is still null.
        AS = GetComponent<AudioSource>();
    }
    public void PlayJumpSound()
    {
        AS.PlayOneShot(JumpSFX);
    }
    public void PlayFootSound()
    {
       AS.PlayOneShot(FootSFX);
    }
	
    void Update()
    {
    }
}
