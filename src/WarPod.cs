/*
 * Player-side combat character: it builds its combat stats, routes health changes through its
 * shield to the shared health meter, gains energy when hit and opens its hero card when clicked
 * during play. SetHeroCard must run before a click reaches OnMouseUpAsButton, which uses that
 * card.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PathologicalGames;

public class WarPod : CombatCharacter
{
  HeroCard heroCard;

  public override void InitializeStats(Character _characterData, int _level)
  {
    characterData = _characterData;
    combatData = characterData.CloneCharacter();

    // In event levels a character with the event bonus doubles power and every element stat, so
    // power 10 becomes 20; energy always starts at 0.
    if (SpawnManager.Instance.levelData.levelType == LevelType.Event)
    {
      if (characterData.hasEventBonus)
      {
        combatData.power *= 2;
        combatData.burn *= 2;
        combatData.cryo *= 2;
        combatData.shock *= 2;
        combatData.acid *= 2;
      }
    }
    combatData.energy = 0.0f;
  }

  public void SetHeroCard(HeroCard h)
  {
    heroCard = h;
  }

  public override void SetHandicap()
  {
    // Delays the Decay Zone check by one second; the status is applied only if that rule is active
    // when the call runs.
    Invoke("DecayZoneHandicap", 1.0f);
  }

  void DecayZoneHandicap()
  {
    if (CombatManager.Instance.levelRule == LevelRule.DecayZone)
    {
      SetStatusEffect(StatusEffect.DECAY, true);
    }
  }

  public override void Attack()
  {
    base.Attack();
  }

  public override void SuperAttack()
  {
    SpawnManager.Instance.SkipCascadeTurn();
    CombatManager.Instance.SetLastActiveWarPod(this);
    base.SuperAttack();
  }

  public override void UpdateHealthRenderer(int damageDelta)
  {
    // Only damage, a negative delta, is reduced by the shield; healing goes straight to the meter.
    if (damageDelta < 0 && HasStatusEffect(StatusEffect.SHIELD))
    {
      damageDelta = CalculateShieldBlock(damageDelta);
    }
    HealthMeterManager.Instance.UpdateHealth(damageDelta);
  }

  public override void UpdateSuperRenderer(float energyAmount)
  {
    CharacterSuperManager.Instance.UpdateSuperRenderer(energyAmount, this);
  }

  public override void TakeHit(HitData hitData)
  {
    base.TakeHit(hitData);

    AddEnergy(GameSettings.energyGainPerDamage);
  }

  public override void Destroy()
  {
    PoolManager.Pools["Effects"].Spawn("Explosion", root.position, Quaternion.identity).GetComponent<Explosion>().SetupExplosion(deathExplosionSize);
    ScreenFlashManager.Instance.FlashRed();

    // Only the root is hidden here, so Revive can show it again.
    root.gameObject.SetActive(false);
  }

  public override void Revive()
  {
    root.gameObject.SetActive(!false);

    flasher.Flash();
  }

  void OnMouseUpAsButton()
  {
    string activeSceneName = SceneManager.GetActiveScene().name;

    if (activeSceneName == "Game" && PlayerController.Instance.isActiveAndReady && DialogMenu.Instance.dialogState == DialogState.Inactive)
    {
      AudioManager.Instance.Play("event:/UI/Confirm");
      heroCard.ExamineCard();
    }
  }
}
