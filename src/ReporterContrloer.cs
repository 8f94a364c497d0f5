/*
 * Plays commentator voice lines on one AudioSource, with each cue stopping current playback and
 * playing a one-shot clip. Some cues chain through Invoke: StartMatch leads to PreAttack and then
 * preatack2, Otherwise leads to Come, and EndMatch cancels pending invokes before leading to
 * ExtraReport. SayPoint stores the score so that EndGame can choose a closing clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReporterContrloer : MonoBehaviour
{

    public AudioClip[] StartSFX;
    public AudioClip[] preAttackSFX;
    public AudioClip[] EndSFX;
    public AudioClip[] ComeSfx;
    public AudioClip[] ExtraEnd;
    public AudioClip[] TecName;
    public AudioClip[] preAttack2;
    public AudioClip PrestatSFX;
    public AudioClip OtherWiseSFX;
    public AudioClip SayHelloSFx;

    public AudioClip[] AllName;

    AudioSource AS;
    int r;
    public AudioClip p_1_0;
    public AudioClip p_1_1;
    public AudioClip p_2_1;
    public AudioClip p_2_0;
    public AudioClip p_3_0;


    public AudioClip happy;
    public AudioClip sad;
    public AudioClip endgamesfx;


    int lastP1Point;
    int lastP2Point;
    // Use this for initialization
    void Start()
    {
        AS = GetComponent<AudioSource>();
        // Three seconds after Start, AllName is replaced with every clip in the Reporter resources
        // folder.
        Invoke("GetName",3);
    }
    void GetName() {
      AllName = Resources.LoadAll<AudioClip>("Reporter");
    }
    public void PreStart()
    {
        AS.Stop();
        AS.PlayOneShot(PrestatSFX);
    }
    public IEnumerator SayName(string id) {
        // Waits one second, then plays the clip whose name equals id. If no clip matches,
        // Array.Find returns null.
        yield return new WaitForSeconds(1f);
        AS.Stop();
        AS.PlayOneShot(System.Array.Find(AllName,a=>a.name==id));
    }
    public void SayHello()
    {
        AS.Stop();
        AS.PlayOneShot(SayHelloSFx);
    }
    public void Otherwise() {
        AS.Stop();
        AS.PlayOneShot(OtherWiseSFX);
        // Come runs once the OtherWise clip's length in seconds has passed, so its random clip
        // follows on.
        Invoke("Come", OtherWiseSFX.length);
    }
    public void Come()
    {
        AS.Stop();
        AS.PlayOneShot(ComeSfx[UnityEngine.Random.Range(0, ComeSfx.Length)]);
    }
    public void StartMatch()
    {
        AS.Stop();
         r = UnityEngine.Random.Range(0, StartSFX.Length);
        AS.PlayOneShot(StartSFX[r]);
        // r holds the chosen index, so the delay is that clip's length plus a half-second pause.
        Invoke("PreAttack", StartSFX[r].length+0.5f);
    }
    public void PreAttack() {
        AS.Stop();
        r = UnityEngine.Random.Range(0, preAttackSFX.Length);
        AS.PlayOneShot(preAttackSFX[r]);
        Invoke("preatack2", preAttackSFX[r].length + 0.5f);
    }
    void preatack2() {
        r = UnityEngine.Random.Range(0, preAttack2.Length);
        AS.PlayOneShot(preAttack2[r]);
        // Outside training matches this reschedules itself, repeating random clips until EndMatch
        // cancels it; unlike the other cues it does not stop playback first.
        if (!SquenceControler.ins.IsTrainMatch)
        {
            Invoke("preatack2", preAttack2[r].length + 0.5f);
        }
            
    }
    public void EndMatch() {
        CancelInvoke();
        AS.Stop();
        r = UnityEngine.Random.Range(0, EndSFX.Length);
        AS.PlayOneShot(EndSFX[r]);
        Invoke("ExtraReport", EndSFX[r].length + 0.5f);
    }
    public void SayPoint(int p1point,int p2point)
    {
       lastP1Point = p1point;
        lastP2Point = p2point;
        AS.Stop();
        // Player order is ignored, so 0-1 and 1-0 both play p_1_0. Any other score plays nothing
        // but still stops audio.
        if (p1point == 0 && p2point == 1 || p1point == 1 && p2point == 0)
        {
            AS.PlayOneShot(p_1_0);
        }
        else
        if (p1point == 1 && p2point == 1)
        {
            AS.PlayOneShot(p_1_1);
        }
        else
        if (p1point == 2 && p2point == 0 || p1point == 0 && p2point == 2)
        {
            AS.PlayOneShot(p_2_0);
        }
        else
        if (p1point == 2 && p2point == 1 || p1point == 1 && p2point == 2)
        {
            AS.PlayOneShot(p_2_1);
        }
        else
        if (p1point == 3 && p2point == 0 || p1point == 0 && p2point == 3)
        {
            AS.PlayOneShot(p_3_0);
        }
    }
    public void EndGame() {
        AS.Stop();
        // Uses the last SayPoint score: 1-2 plays sad, 2-1 plays happy, and any other score plays
        // endgamesfx.
        if (lastP1Point == 1 && lastP2Point == 2)
        {
            AS.PlayOneShot(sad);
        }
        else
        if (lastP1Point == 2 && lastP2Point == 1)
        {
            AS.PlayOneShot(happy);
        }
        else
        AS.PlayOneShot(endgamesfx);
    }
    void ExtraReport() {
        AS.Stop();
        AS.PlayOneShot(ExtraEnd[UnityEngine.Random.Range(0,ExtraEnd.Length)]);
    }
    public void SayTecName(int id) {
        AS.Stop();
        // id must be from 0 to TecName.Length - 1.
        AS.PlayOneShot(TecName[id]);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
