/*
 * Detects and resolves challenges between neighboring cards on a nine-slot grid. CheckForChalenge
 * takes a slot index and a player number and flips the shared turn counter. It then checks that
 * slot's neighbors in a fixed order, and for the first neighbor holding a card of the other side
 * it starts the Chalenge coroutine and spawns a three-second effect. Chalenge waits out that
 * effect, hands both cards to the two decks, hides the panel and moves the lower-rated card to the
 * other side. When no challenge starts and the counter reads 2, the away deck is told to throw a
 * card after a random delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GardanChalengePanel : MonoBehaviour
{
    /// <summary>
    /// Effect prefab for a challenge. Each copy is created under CreatPanel and destroyed after 3
    /// seconds.
    /// </summary>
    public GameObject ChalengPar;
    /// <summary>
    /// Filled in Start from this object's children in sibling order, so a slot index equals the
    /// child order. The array must already be at least childCount long, because it is never
    /// resized. The neighbor tables in CheckForChalenge read indices 0 to 8 as a three-by-three
    /// grid in row order: a difference of 1 is a horizontal neighbor and a difference of 3 is a
    /// vertical one.
    /// </summary>
    public Transform[] AllSlot;
    /// <summary>
    /// Holds only the most recent effect copy. Every copy removes itself after 3 seconds, which
    /// matches the coroutine's wait.
    /// </summary>
    GameObject TempPar;
    public Transform CreatPanel;
    public MyDeck Mydeck;
    public AwayDeck Awaydeck;
    /// <summary>
    /// Set to 2 in Start and toggled between 1 and 2 on every CheckForChalenge call, so the first
    /// call makes it 1. Only the value 2 lets the away deck throw.
    /// </summary>
    public int turn;
    /// <summary>
    /// Copy of the id for the current CheckForChalenge call. It positions the effect in the
    /// branches where the triggering slot is the lower index.
    /// </summary>
    int startpos;
    /// <summary>
    /// Set by Chalenge. The player 1 card is chosen by p1Chal, not by the card's own IsP1 flag.
    /// </summary>
    WrestlerCard P1card;
    WrestlerCard P2card;
    /// <summary>
    /// True when CheckForChalenge was called with player 1. Chalenge reads it after its wait, so it
    /// holds the value from the latest call.
    /// </summary>
    public bool p1Chal;
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            AllSlot[i] = transform.GetChild(i);
        }
        turn = 2;
    }
    /// <summary>
    /// p1 is the slot given to CheckForChalenge and p2 is the neighbor it matched.
    /// </summary>
    IEnumerator Chalenge(int p1, int p2)
    {
        // The three-second wait matches the effect's lifetime, so the outcome is applied as the
        // effect disappears.
        yield return new WaitForSeconds(3);
        // If player 1 triggered the check, the triggering slot holds player 1's card. Otherwise
        // the roles swap and the neighbor is taken as player 1's card.
        if (p1Chal)
        {
            P1card = AllSlot[p1].GetComponentInChildren<WrestlerCard>();
            P2card = AllSlot[p2].GetComponentInChildren<WrestlerCard>();
            Awaydeck.Setp2ChalCard(P2card);
            Mydeck.CardSelected(P1card);
            // Deactivating the object stops this coroutine only at its next yield. There is none,
            // so the rating comparison below still runs in this same step.
            gameObject.SetActive(false);
        }
        else
        {
            P2card = AllSlot[p1].GetComponentInChildren<WrestlerCard>();
            P1card = AllSlot[p2].GetComponentInChildren<WrestlerCard>();
            Awaydeck.Setp2ChalCard(P2card);
            Mydeck.CardSelected(P1card);
            gameObject.SetActive(false);
        }
        // Ties go to the player 1 card, and only the losing card changes. Example: rates 7 and 7
        // take the first branch, so the player 2 card gets IsP1 true and a blue tint. Rates 6 and
        // 7 instead set the player 1 card's IsP1 to false and tint it red.
        if (P1card.mydata.GetRate() >= P2card.mydata.GetRate())
        {
            P2card.index.GetComponent<Image>().color = new Color(0, 0.68f, 0.93f);
            P2card.IsP1 = true;
        }
        else
        {
            P1card.index.GetComponent<Image>().color = Color.red;
            P1card.IsP1 = false;
        }
    }
    /// <summary>
    /// Valid ids are 0 to 8. The slot at id is read without a childCount test, so it must hold a
    /// WrestlerCard. Any other id changes only p1Chal and turn. Unity starts coroutines only on an
    /// active object, so the panel must be active when a challenge is found; Chalenge hides it
    /// again.
    /// </summary>
    public void CheckForChalenge(int id, int player)
    {
        p1Chal = player == 1;
        // The turn flips before any neighbor test, whether or not a challenge follows.
        if (turn == 1)
        {
            turn = 2;
        }
        else
        {
            turn = 1;
        }

        if (id == 0)
        {

            startpos = 0;
            // The XOR is true only when the two cards are on different sides, so two cards of the
            // same side never challenge. The childCount test comes first, so the neighbor is read
            // only when it holds something. The else-if chain challenges only the first match in
            // this branch's order.
            if (AllSlot[1].childCount > 0 && AllSlot[0].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(0, 1));

                // The effect is placed at the lower-indexed slot of the pair. Here that is slot 0,
                // with the default orientation for a horizontal pair.
                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[3].childCount > 0 && AllSlot[0].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(0, 3));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                // Vertical pairs, with indices 3 apart, turn the effect -90 degrees on z and
                // stretch its local x by 1.2.
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                // Reached only when no neighbor holds an opposing card. Random.Range with ints
                // excludes the upper bound, so ThrowACard runs after 2, 3 or 4 seconds.
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 1)
        {

            startpos = 1;
            // Slot 1 checks left, then right, then below.
            if (AllSlot[0].childCount > 0 && AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[0].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(1, 0));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                // The pair 1 and 0 puts the effect at slot 0, the lower index, rather than at
                // startpos.
                TempPar.transform.position = AllSlot[0].position;
                Destroy(TempPar, 3);

            }
            else if (AllSlot[2].childCount > 0 && AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[2].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(1, 2));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[4].childCount > 0 && AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(1, 4));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 2)
        {

            startpos = 2;
            // Slot 2 checks left, then below.
            if (AllSlot[1].childCount > 0 && AllSlot[2].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(2, 1));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[1].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[5].childCount > 0 && AllSlot[2].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(2, 5));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 3)
        {

            startpos = 3;
            // Slot 3 checks right, then above, then below.
            if (AllSlot[4].childCount > 0 && AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(3, 4));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[0].childCount > 0 && AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[0].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(3, 0));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[0].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (AllSlot[6].childCount > 0 && AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[6].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(3, 6));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 4)
        {

            startpos = 4;
            // The centre slot has four neighbors, checked left, right, above and below in that
            // order.
            if (AllSlot[3].childCount > 0 && AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(4, 3));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[3].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[5].childCount > 0 && AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(4, 5));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[1].childCount > 0 && AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[1].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(4, 1));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[1].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (AllSlot[7].childCount > 0 && AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(4, 7));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 5)
        {

            startpos = 5;
            // Slot 5 checks left, then above, then below.
            if (AllSlot[4].childCount > 0 && AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(5, 4));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[4].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[2].childCount > 0 && AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[2].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(5, 2));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[2].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (AllSlot[8].childCount > 0 && AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[8].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(5, 8));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 6)
        {

            startpos = 6;
            // Slot 6 checks right, then above.
            if (AllSlot[7].childCount > 0 && AllSlot[6].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(6, 7));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[3].childCount > 0 && AllSlot[6].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[3].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(6, 3));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[3].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 7)
        {

            startpos = 7;
            // Slot 7 checks left, right, then above.
            if (AllSlot[6].childCount > 0 && AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[6].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(7, 6));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[6].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[8].childCount > 0 && AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[8].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(7, 8));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[startpos].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[4].childCount > 0 && AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[4].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(7, 4));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[4].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
        else if (id == 8)
        {

            startpos = 8;
            // Slot 8 checks left, then above.
            if (AllSlot[7].childCount > 0 && AllSlot[8].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[7].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(8, 7));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[7].position;
                Destroy(TempPar, 3);
            }
            else if (AllSlot[5].childCount > 0 && AllSlot[8].GetComponentInChildren<WrestlerCard>().IsP1 ^ AllSlot[5].GetComponentInChildren<WrestlerCard>().IsP1)
            {
                StartCoroutine(Chalenge(8, 5));

                TempPar = Instantiate(ChalengPar, CreatPanel);
                TempPar.transform.position = AllSlot[5].position;
                TempPar.transform.Rotate(0, 0, -90);
                TempPar.transform.localScale = new Vector3(1.2f, 1, 1);
                Destroy(TempPar, 3);
            }
            else if (turn == 2)
            {
                Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
            }
        }
    }
    /// <summary>
    /// Repeats the away-deck scheduling without changing turn. It therefore schedules a throw only
    /// if the last CheckForChalenge left turn at 2.
    /// </summary>
    public void MatchEnd()
    {
        if (turn == 2)
        {
            Awaydeck.Invoke("ThrowACard", Random.Range(2, 5));
        }
    }
}
