/*
 * On every enable, plays one of six numbered animator states after a random delay of up to 1.1
 * seconds; the first enable also caches the animator and, unless IsSprite, picks a random body
 * material.
 */
using UnityEngine;

public class viwer : MonoBehaviour
{
    public Animator MyAnim; // the viwer animation
    public Renderer BodyMaterial;
    public Material[] AllBody;
    public bool IsSprite;

    bool iscreated;
    int r;
    // Start is called before the first frame update
    void Start()
    {

    }

    void OnEnable()
    {
        // Drops a PlayAnim still pending from an earlier enable, so only one fires.
        CancelInvoke();
        if (!iscreated)
        {
            MyAnim = GetComponent<Animator>();

            Invoke("PlayAnim", Random.Range(0, 1.1f));
            if (!IsSprite)
            {
                BodyMaterial.material = AllBody[Random.Range(0, AllBody.Length)];
            }
            iscreated = true;
        }
        else
        {
            Invoke("PlayAnim", Random.Range(0, 1.1f));
        }

    }

    void PlayAnim()
    {
        r = Random.Range(0, 6);
        MyAnim.Play(r.ToString());
    }




}
