/*
 * Writes the Description string into the shared DescriptionObject text whenever this UI element
 * receives a pointer click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AchievementDescription : MonoBehaviour, IPointerClickHandler
{

    public string Description;
    public Text DescriptionObject;

    public void OnPointerClick(PointerEventData eventData)
    {

        DescriptionObject.text = Description;

    }
}
