/*
 * One hit's payload: damage value, intent, colour, per-element and per-faction bonuses, flags, and
 * the status effects to apply or clear.
 */
using System.Collections.Generic;
using UnityEngine;

public struct HitData
{
  public int hitValue;
  public ActionIntent actionIntent;
  public ColorType colorType;

  public int burnBonus;
  public int cryoBonus;
  public int shockBonus;
  public int acidBonus;

  public int puffBonus;
  public int pirateBonus;
  public int cyboidBonus;
  public int nomnerBonus;

  public bool scalableDamage;
  public bool reportTotalDamage;

  public List<StatusEffect> applyStates;
  public List<StatusEffect> nullifyStates;

  public bool isSureHit;

  /// <summary>
  /// Adds to the existing bonuses rather than replacing them; because HitData is a struct, calling
  /// this on a copy leaves the original unchanged.
  /// </summary>
  public void AddBonuses(int burn, int cryo, int shock, int acid, int puff, int pirate, int cyboid, int nomner)
  {
    burnBonus += burn;
    cryoBonus += cryo;
    shockBonus += shock;
    acidBonus += acid;
    puffBonus += puff;
    pirateBonus += pirate;
    cyboidBonus += cyboid;
    nomnerBonus += nomner;
  }
}
