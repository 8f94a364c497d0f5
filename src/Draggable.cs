/*
 * Lets a UI card be dragged between layout groups while a placeholder holds its slot. OnBeginDrag
 * creates a placeholder the card's size, lifts the card to its grandparent and turns off its
 * raycast blocking so zones under the pointer get events. OnDrag moves the placeholder within
 * placeHolderParent, which DropZone retargets, and OnEndDrag puts the card into parentToReturnTo
 * at the placeholder's index. The card needs LayoutElement and CanvasGroup components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    [HideInInspector] public Transform parentToReturnTo = null;
    [HideInInspector] public Transform placeHolderParent = null;
    GameObject placeHolder = null;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (CanDrag == true)
        {
            // The placeholder copies the card's preferred size with no flex, so the layout keeps a
            // gap the card's size.
            placeHolder = new GameObject();
            placeHolder.transform.SetParent(this.transform.parent);
            LayoutElement le = placeHolder.AddComponent<LayoutElement>();
            le.preferredWidth = this.GetComponent<LayoutElement>().preferredWidth;
            le.preferredHeight = this.GetComponent<LayoutElement>().preferredHeight;
            le.flexibleWidth = 0;
            le.flexibleHeight = 0;

            placeHolder.transform.SetSiblingIndex(this.transform.GetSiblingIndex());

            parentToReturnTo = this.transform.parent;
            placeHolderParent = parentToReturnTo;
            this.transform.SetParent(this.transform.parent.parent);

            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    /// <summary>
    /// Set true in Start. While it is false, begin-drag and drag do nothing.
    /// </summary>
    public bool CanDrag;
    void Start()
    {
        CanDrag = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (CanDrag == true)
        {
            this.transform.position = eventData.position;

            if (placeHolder.transform.parent != placeHolderParent)
                placeHolder.transform.SetParent(placeHolderParent);

            // Defaults to the end, for a card right of every child. The first child further right
            // sets the index, and when the placeholder sits before it one is subtracted, because
            // moving the placeholder shifts later children: placeholder at 1 and card passing
            // child 3 gives 2.
            int newSiblingIndex = placeHolderParent.childCount;

            for (int i = 0; i < placeHolderParent.childCount; i++)
            {
                if (this.transform.position.x < placeHolderParent.GetChild(i).position.x)
                {

                    newSiblingIndex = i;

                    if (placeHolder.transform.GetSiblingIndex() < newSiblingIndex)
                        newSiblingIndex--;

                    break;
                }
            }

            placeHolder.transform.SetSiblingIndex(newSiblingIndex);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A drag begun while CanDrag was false made no placeholder and moved nothing.
        if (placeHolder == null)
            return;

        this.transform.SetParent(parentToReturnTo);
        this.transform.SetSiblingIndex(placeHolder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;

        Destroy(placeHolder);
    }
}
