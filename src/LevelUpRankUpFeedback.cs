/*
 * Plays the level-up or rank-up celebration for a hero card and reports the event once the
 * animation ends. Each Play method copies the card's sprite onto both display images, plays a
 * stinger sound and an animator state, then schedules a report to PlayerActionTracker after the
 * matching clip's length.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpRankUpFeedback : MonoBehaviour
{
    public Animator anim;
    public Image cardImage;
    public Image cardFlashImage;
    public AnimationClip levelUpClip;
    public AnimationClip rankUpClip;
    public Tweener flasher;

    /// <summary>
    /// Holds the most recent card; a second Play call before a scheduled report fires changes which
    /// hero is reported.
    /// </summary>
    private HeroCard heroCard;

    public void PlayRankUpFeedback(HeroCard _heroCard)
    {
        heroCard = _heroCard;

        // Get Hero Card Image and Replicate
        cardImage.sprite = _heroCard.cardImage.sprite;
        cardFlashImage.sprite = _heroCard.cardImage.sprite;

        AudioManager.Instance.Play("event:/Stingers/HeroRankUp", volume: 2f);

        anim.Play("RankUpFeedback");
        // Delayed by the clip length so the rank-up is reported only after the animation has
        // played through.
        Invoke("ReportRankUp", rankUpClip.length);
    }

    public void PlayLevelUpFeedback(HeroCard _heroCard)
    {
        heroCard = _heroCard;

        // Get Hero Card Image and Replicate
        cardImage.sprite = _heroCard.cardImage.sprite;
        cardFlashImage.sprite = _heroCard.cardImage.sprite;

        AudioManager.Instance.Play("event:/Stingers/HeroLevelUp", volume: 2f);

        // Layer −1 with normalized time 0 restarts the level-up animation from its start even if
        // it is already playing.
        anim.Play("LevelUpFeedback", -1, 0f);
        Invoke("ReportLevelUp", levelUpClip.length);
    }

    private void ReportRankUp()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHeroRankUp, heroCard.characterData.name);
    }

    private void ReportLevelUp()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnHeroLevelUp, heroCard.characterData.name);
    }

    public void PlayLightningParticles()
    {

    }
}
