/*
 * Plays the confirm sound, then asks MailboxManager for the player's mail.
 */
using UnityEngine;

public class MailboxButton : ButtonBehaviour
{
    public void StartRequestMail()
    {
        PlayConfirmSFX();
        MailboxManager.Instance.RequestMail();
    }
}
