/*
 * Plays named animator states on request; all but move restart their state from the beginning on
 * layer 0.
 */
using UnityEngine;

public class Matrefree : MonoBehaviour
{
    public Animator Anim;
    public Transform target;
    void Start()
    {
    }
    public void move()
    {
        Anim.Play("move");
    }
    public void EndGame()
    {
        Anim.Play("endgame", 0, 0f);
    }
    public void pretec()
    {
        Anim.Play("pretec", 0, 0f);
    }
    public void startgame()
    {
        // Activates the object first so its animator can play.
        gameObject.SetActive(true);
        Anim.Play("start", 0, 0f);
    }
}
