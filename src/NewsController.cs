using UnityEngine;

// Only a field type (SquenceControler.NewsControler); nothing in the game calls it, so it has no members.
public class NewsController : MonoBehaviour
{
}
