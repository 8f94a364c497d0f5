/*
 * Plays background audio from one AudioSource, swapping between the menu, match and search clips.
 * Start sets the volume to 0, so nothing is heard until a method sets a volume.
 */
using UnityEngine;


public class SoundManager : MonoBehaviour
{
    public AudioClip MenuMusic;
    public AudioClip MatchMusic;
    public AudioClip SearchSound;
    public AudioSource AS;
    public bool IsStaduim;

    private void Start()
    {
        
        AS=GetComponent<AudioSource>();
        AS.volume=0;
    }

    public void Downvol()
    {
        AS.volume=0.2f;
    }

    public void UpVol()
    {
        AS.volume=0.3f;
    }

    public void SalonMusic()
    {
        AS.Stop();
        AS.clip=MatchMusic;
        AS.Play();
        AS.volume=0.3f;
    }

    /// <summary>
    /// Raises the volume by 0.05 every 0.2 seconds through Invoke until it reaches 0.5; starting
    /// from 0, that takes about ten steps.
    /// </summary>
    void UpSound()
    {
        AS.volume+=0.05f;
        if(AS.volume<0.5f)
        {
            Invoke("UpSound",0.2f);
        }
    }

    public void ChaneToMenu()
    {
        AS.Stop();
        AS.volume=PlayerPrefs.GetFloat("MenuSound",0.3f);
        AS.clip=MenuMusic;
        AS.Play();
    }

    public void ChaneToSearch()
    {
        AS.Stop();
        AS.clip=SearchSound;
        AS.Play();
    }
}
