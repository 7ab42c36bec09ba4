/*
 * Runs the base click handling, then asks the bulletin for news as a manual request.
 */
using UnityEngine.EventSystems;

public class BulletinButton : ButtonBehaviour
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        BulletinManager.Instance.RequestNews(true);
    }
}
