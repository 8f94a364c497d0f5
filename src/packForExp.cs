using UnityEngine;

public class packForExp : MonoBehaviour
{
    public GameObject ExpObg;

    private GameObject Exp;
    private SpriteRenderer Sp;

    public int Id;
    // Start is called before the first frame update
    void Start()
    {
        Sp = gameObject.GetComponent<SpriteRenderer>();

        // Id must be a valid index into AllPack.
        Sp.sprite = FindObjectOfType<GameController>().AllPack[Id];


    }
    public void Explosion()
    {
        Exp = Instantiate(ExpObg, transform.position, Quaternion.identity);
        // The animator state is named by Id's digits, so Id 7 plays state "7".
        Exp.GetComponent<Animator>().Play("" + Id, 0, 0);
        Destroy(gameObject, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
