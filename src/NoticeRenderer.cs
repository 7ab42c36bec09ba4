/*
 * Shows a gain or loss notice for an item with the matching bubble, icon and sound.
 */
using UnityEngine;
using UnityEngine.UI;


public class NoticeRenderer : MonoBehaviour {

    public GameObject positiveBubble;
    public GameObject negativeBubble;
    public Text noticeLabel;
    public Image image;
    private string noticeSound = "event:/Dialog/Notice";

    public void Render (bool isPositive, Sprite itemGraphic, int quantity, string itemName)
    {
        positiveBubble.SetActive(isPositive);
        negativeBubble.SetActive (!isPositive);
        image.sprite = itemGraphic;

        // Only the sign differs: quantity 3 and itemName "Coins" show "+3 Coins" when positive and
        // "-3 Coins" otherwise.
        if (isPositive)
        {
            noticeLabel.text = string.Format("+{0} {1}", quantity, itemName);
        }
        else
        {
            noticeLabel.text = string.Format("-{0} {1}", quantity, itemName);
        }
        gameObject.SetActive (true);
        AudioManager.Instance.Play(noticeSound);
    }
}
