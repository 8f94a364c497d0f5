/*
 * Makes a UI area accept dragged cards: while a drag passes over it, it takes the card's
 * placeholder, and on drop it becomes the card's return parent. A target zone also disables the
 * dropped card's dragging and reports MyId to the GardanChalengePanel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int MyId;
    AudioSource AS;
    GardanChalengePanel gardanChalengePanel;
    public bool IsTargetZone;
    void OnEnable()
    {
        AS = GetComponent<AudioSource>();
        gardanChalengePanel = FindObjectOfType<GardanChalengePanel>();

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
            return;

        Draggable d = eventData.pointerDrag.GetComponent<Draggable>();
        if (d != null)
            d.placeHolderParent = this.transform;

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
            return;

        Draggable d = eventData.pointerDrag.GetComponent<Draggable>();

    }

    public void OnDrop(PointerEventData eventData)
    {
        Draggable d = eventData.pointerDrag.GetComponent<Draggable>();
        if (d != null)
        {
            d.parentToReturnTo = this.transform;
        }
        if (IsTargetZone)
        {
            // The delay lets OnEndDrag reparent the card here first, so GetComponentInChildren can
            // find it.
            Invoke("CardSelected", 0.1f);
        }

    }

    void CardSelected()
    {
        GetComponentInChildren<Draggable>().enabled = false;
        gardanChalengePanel.CheckForChalenge(MyId,1);
    }
}
