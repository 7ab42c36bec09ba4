/*
 * Displays one Reward as an animated UI card. InitializeRewardCard stores the reward, hides every
 * variant panel and label, then enables the one that matches the reward type and fills in its
 * localized name, quantity, sprite and rarity. ShowCard activates the object and plays the reveal
 * animation; for hero rewards it also starts a coroutine that fills a progress bar toward the card
 * count needed to unlock or level the hero. MoveCard flies the card to a target and shrinks it,
 * and UpdateDoubleReward redraws the quantity labels at double value. ShowCard, MoveCard and
 * UpdateDoubleReward read the reward stored by InitializeRewardCard.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using Google2u;

public class RewardCard : MonoBehaviour
{
    /// <summary>
    /// Reads the stored reward, so it throws a NullReferenceException if it is used before
    /// InitializeRewardCard has run.
    /// </summary>
    public RewardType rewardType { get { return reward.rewardType; } }

    [Header("References")]
    public SpriteAtlas rewardPageAtlas;
    public Animator anim;
    public Tweener tweener;
    public Tweener flashTweener;
    public GameObject newLabel;

    public Image backGlow;
    /// <summary>
    /// Full glow color captured in Awake; InitializeRewardCard restores it before each reveal.
    /// </summary>
    Color backGlowColor;
    /// <summary>
    /// Same RGB as the glow with alpha 0; MoveCardRoutine fades the glow toward it.
    /// </summary>
    Color backGlowHiddenColor;

    public GameObject hexCoinCard;
    public GameObject hexCrystalCard;
    public GameObject expCard;
    public GameObject heroCard;
    public GameObject lootCard;
    public GameObject techCard;
    public GameObject staminaCard;
    public GameObject maxStaminaCard;
    public GameObject missionCard;

    public Image heroImage;
    public Image lootImage;
    public Image techImage;
    public GameObject lifeTechBG;
    public GameObject boomTechBG;
    public GameObject shieldTechBG;
    public Text rewardNameLabel;
    public GameObject[] rarityTags;
    public Text rarityLabel;

    public GameObject levelBar;
    public Image levelBarFill;
    public Text levelBarLabel;
    public Image levelUpBarImage;
    public GameObject levelUpArrowFlash;
    public GameObject levelUpBarFlash;

    public Text quantityLabel;
    public Text hexCoinQuantityLabel;
    public Text hexCrystalQuantityLabel;
    public Text expQuantityLabel;
    public Text staminaQuantityLabel;
    public Text maxStaminaQuantityLabel;

    Reward reward;
    /// <summary>
    /// Set by MoveCard and read on every frame of MoveCardRoutine, which snaps to its position at
    /// the end.
    /// </summary>
    Transform target;

    private void Awake()
    {
        backGlowColor = backGlow.color;

        backGlowHiddenColor = backGlow.color;
        backGlowHiddenColor.a = 0;
    }

    public void InitializeRewardCard(Reward _reward)
    {
        reward = _reward;

        // Every variant panel and label is switched off first, so a card that is initialized again
        // keeps nothing from its previous reward. Each case below re-enables only its own parts.
        hexCoinCard.SetActive(false);
        hexCrystalCard.SetActive(false);
        expCard.SetActive(false);
        heroCard.SetActive(false);
        lootCard.SetActive(false);
        techCard.SetActive(false);
        levelBar.SetActive(false);
        lifeTechBG.SetActive(false);
        shieldTechBG.SetActive(false);
        boomTechBG.SetActive(false);
        staminaCard.SetActive(false);
        maxStaminaCard.SetActive(false);
        missionCard.SetActive(false);

        quantityLabel.gameObject.SetActive(false);
        hexCoinQuantityLabel.gameObject.SetActive(false);
        hexCrystalQuantityLabel.gameObject.SetActive(false);
        expQuantityLabel.gameObject.SetActive(false);
        staminaQuantityLabel.gameObject.SetActive(false);
        maxStaminaQuantityLabel.gameObject.SetActive(false);

        // Starts the bar empty, so FillLevelBarRoutine animates upward from zero.
        levelBarFill.fillAmount = 0;

        switch (reward.rewardType)
        {
            case RewardType.COIN:
                hexCoinCard.SetActive(true);
                hexCoinQuantityLabel.gameObject.SetActive(true);
                // Names are looked up in UIDB by row id, taken in the language at
                // GameManager.language, and uppercased.
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language).ToUpper();
                hexCoinQuantityLabel.text = string.Format("x{0}", reward.quantity);
                break;
            case RewardType.CRYSTAL:
                hexCrystalCard.SetActive(true);
                hexCrystalQuantityLabel.gameObject.SetActive(true);
                hexCrystalQuantityLabel.text = string.Format("x{0}", reward.quantity);
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case RewardType.EXP:
                expCard.SetActive(true); 
                expQuantityLabel.gameObject.SetActive(true);
                // EXP shows the bare number, so a quantity of 50 reads "50", while coins read
                // "x50".
                expQuantityLabel.text = reward.quantity.ToString();
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.EXP).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case RewardType.STAMINA:
                staminaCard.SetActive(true);
                staminaQuantityLabel.gameObject.SetActive(true);
                staminaQuantityLabel.text = string.Format("x{0}", reward.quantity);
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Energy).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case RewardType.MAX_STAMINA:
                maxStaminaCard.SetActive(true);
                maxStaminaQuantityLabel.gameObject.SetActive(true);
                // The label is fixed at "+1" whatever the reward quantity is.
                maxStaminaQuantityLabel.text = "+1";
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.MaxEnergy).GetStringDataByIndex(GameManager.language).ToUpper();
                break;
            case RewardType.HERO:
                heroCard.SetActive(true);
                quantityLabel.gameObject.SetActive(true);
                levelBar.SetActive(true);
                quantityLabel.text = string.Format("x{0}", reward.quantity);
                rewardNameLabel.text = CharacterNameDB.Instance.GetRow(reward.heroName).GetStringDataByIndex(GameManager.language).ToUpper();
                heroImage.sprite = CharacterDataUtility.Instance.GetCard(reward.heroName);

                int rarity = CharacterDataUtility.Instance.GetCharacterRarity(reward.heroName.ToString());

                // Only the tag whose index equals the rarity is shown. For example, rarity 2
                // enables rarityTags[2] and hides the rest. A rarity outside the array shows no
                // tag.
                for (int i = 0; i < rarityTags.Length; ++i)
                {
                    if (i == rarity)
                    {
                        rarityTags[i].SetActive(true);
                    }
                    else
                    {
                        rarityTags[i].SetActive(false);
                    }
                }

                // Rarities 0 to 3 map to Common, Rare, Epic and Legendary. Any other value leaves
                // rarityLabel with its previous text.
                switch (rarity)
                {
                    case 0:
                        rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Common).GetStringDataByIndex(GameManager.language).ToUpper();
                        break;
                    case 1:
                        rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Rare).GetStringDataByIndex(GameManager.language).ToUpper();
                        break;
                    case 2:
                        rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Epic).GetStringDataByIndex(GameManager.language).ToUpper();
                        break;
                    case 3:
                        rarityLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Legendary).GetStringDataByIndex(GameManager.language).ToUpper();
                        break;
                }
                break;
            case RewardType.LOOT:
                lootCard.SetActive(true);
                quantityLabel.gameObject.SetActive(true);
                quantityLabel.text = string.Format("x{0}", reward.quantity);
                rewardNameLabel.text = LootDB.Instance.GetRow(LootDataUtility.Instance.GetLootName(reward.loot)).GetStringDataByIndex(GameManager.language).ToUpper();
                lootImage.sprite = LootDataUtility.Instance.GetIcon(reward.loot);
                break;
            case RewardType.TECH:
                techCard.SetActive(true);

                // The background follows the tech type, and PLASMA uses the shield background.
                // Tech cards show no quantity label.
                switch (_reward.techType)
                {
                    case TechType.LIFE:
                        lifeTechBG.SetActive(true);
                        break;
                    case TechType.BOOM:
                        boomTechBG.SetActive(true);
                        break;
                    case TechType.PLASMA:
                        shieldTechBG.SetActive(true);
                        break;
                }

                rewardNameLabel.text = TechDataManager.Instance.GetDisplayName(_reward.techTierIndex, _reward.techType).ToUpper();
                techImage.sprite = TechDataManager.Instance.GetIcon(_reward.techTierIndex, _reward.techType);
                break;
            case RewardType.MISSION:
                missionCard.SetActive(true);
                rewardNameLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.NewMission).GetStringDataByIndex(GameManager.language);
                break;
            // An unhandled type logs an error and leaves the card with every variant panel hidden.
            default:
                Debug.LogError("No Reward Type Specified");
                break;
        }

        newLabel.SetActive(reward.isNew);

        // The glow goes back to full color because an earlier MoveCardRoutine may have faded it
        // out.
        backGlow.color = backGlowColor;
        backGlow.gameObject.SetActive(true);
    }

    public void ShowCard()
    {
        gameObject.SetActive(true);
        anim.Play("RevealCard");

        // Only hero cards have a level bar to animate.
        if (reward.rewardType == RewardType.HERO)
            StartCoroutine("FillLevelBarRoutine");
    }

    System.Collections.IEnumerator FillLevelBarRoutine()
    {
        // Reads the hero's stored unlock state, level and card count to decide how full the bar
        // should be.
        string heroName = reward.heroName.ToString();
        bool owned = CharacterDataManager.Instance.IsUnlocked(heroName);

        levelBarFill.fillAmount = 0;

        int level = CharacterDataManager.Instance.GetCharacterLevel(heroName);
        int quantity = CharacterDataManager.Instance.GetCharacterQuantity(heroName);
        int fillGoal = 0;

        // An owned, maxed hero fills toward cardsToMedalCost, and an owned hero otherwise fills
        // toward the cards needed for level + 1. An unowned hero fills toward its unlock cost.
        if (owned)
        {
            if (CharacterDataUtility.Instance.isMaxedProgress(heroName))
            {
                fillGoal = GameSettings.cardsToMedalCost;
            }
            else
            {
                fillGoal = CharacterDataUtility.Instance.GetCardQuantityToLevel(level + 1);
            }
        }
        else
        {
            fillGoal = CharacterDataUtility.Instance.GetCardQuantityToUnlock(heroName);
        }

        // Fraction of the goal reached, capped at a full bar. For example, 15 cards against a goal
        // of 20 gives 0.75, and 25 against 20 clamps to 1.
        float fillValue = Mathf.Clamp01(quantity / (float)fillGoal);
        levelBarLabel.text = string.Format("{0}/{1}", quantity, fillGoal);

        float time = 0;

        // Short pause before filling; it is shorter in SpeedUp mode.
        if (RewardManager.Instance.rewardSpeed == RewardManager.RewardSpeed.SpeedUp)
            yield return new WaitForSeconds(0.03f);
        else
            yield return new WaitForSeconds(0.1f);

        while (true)
        {
            // time grows by four times the frame delta, so the fill takes about a quarter second.
            // Lerping from the current fill with a rising t eases out, and t reaching 1 lands
            // exactly on fillValue.
            time += RealTime.deltaTime * 4;
            levelBarFill.fillAmount = Mathf.Lerp(levelBarFill.fillAmount, fillValue, time);

            yield return null;
            // Once the fill has finished, a full bar turns on the bar flash. The arrow flash is
            // shown only for an owned hero, where a full bar means a level-up rather than an
            // unlock.
            if (time >= 1)
            {
                if (levelBarFill.fillAmount >= 1)
                {
                    if (owned)
                        levelUpArrowFlash.SetActive(true);

                    levelUpBarFlash.SetActive(true);
                }

                // Stopping by name also ends any other FillLevelBarRoutine started by string on
                // this card.
                StopCoroutine("FillLevelBarRoutine");
            }
        }
    }

    public void MoveCard(Transform _target)
    {
        target = _target;

        StartCoroutine("MoveCardRoutine");
    }

    System.Collections.IEnumerator MoveCardRoutine()
    {
        float time = 0;
        // The card shrinks to half its normal scale at the target.
        Vector3 targetSize = (Vector3.one / 2);

        while (true)
        {
            // Progress rises 5 per second in Normal speed, so the move takes 0.2 s; other speeds
            // use 10 per second, so it takes 0.1 s. The clamp keeps progress within [0, 1].
            if (RewardManager.Instance.rewardSpeed == RewardManager.RewardSpeed.Normal)
                time = Mathf.Clamp(time + Time.deltaTime * 5, 0, 1);
            else
                time = Mathf.Clamp(time + Time.deltaTime * 10, 0, 1);

            // Lerping from the current position with a growing t gives an ease-out that reaches
            // the target when t hits 1.
            transform.position = Vector3.Lerp(transform.position, target.position, time);
            // Scale uses 1.2 times the progress, so it reaches half size when time is about 0.84,
            // before the move ends.
            transform.localScale = Vector3.Lerp(transform.localScale, targetSize, time * 1.2f);
            backGlow.color = Color.Lerp(backGlow.color, backGlowHiddenColor, time);

            // An exact comparison works here because Clamp returns exactly 1 once the sum passes
            // it.
            if (time == 1)
            {
                anim.Play("Idle");

                tweener.StopTween();

                transform.position = target.position;
                transform.localScale = targetSize;
                // Ends this routine and any fill routine still running on the card.
                StopAllCoroutines();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Changes only the displayed numbers; reward.quantity itself stays the same. For example, 30
    /// coins are shown as "x60".
    /// </summary>
    public void UpdateDoubleReward()
    {
        // These types have no doubled display. They return before the flash and the sound.
        if (rewardType == RewardType.CHEST || rewardType == RewardType.CONTAINER || rewardType == RewardType.MAX_STAMINA || rewardType == RewardType.MISSION || rewardType == RewardType.NULLPACK || rewardType == RewardType.STAMINA || rewardType == RewardType.TECH)
            return;

        flashTweener.DoTween();

        AudioManager.Instance.Play("event:/UI/GetStar0");

        switch (rewardType)
        {
            case RewardType.COIN:
                hexCoinQuantityLabel.text = string.Format("x{0}", reward.quantity * 2);
                break;
            case RewardType.CRYSTAL:
                hexCrystalQuantityLabel.text = string.Format("x{0}", reward.quantity * 2);
                break;
            case RewardType.EXP:
                expQuantityLabel.text = string.Format("{0}", reward.quantity * 2);
                break;
            case RewardType.LOOT:
                quantityLabel.text = string.Format("x{0}", reward.quantity * 2);
                break;
            case RewardType.HERO:
                quantityLabel.text = string.Format("x{0}", reward.quantity * 2);
                // Refills the bar from CharacterDataManager's stored card count, not from the
                // doubled label.
                StartCoroutine("FillLevelBarRoutine");
                break;
            // Any other type skips the relabel; the flash and the sound have already played.
            default:
                return;
        }
    }
}
