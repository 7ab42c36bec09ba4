/*
 * Base for super abilities. It adds a row id from SuperDB and passes initialization to
 * CharacterAction unchanged.
 */
using UnityEngine;
using Google2u;

public class SuperAction : CharacterAction
{

    #region PUBLIC MEMBERS
    /// <summary>
    /// Identifies this super's row in the SuperDB table.
    /// </summary>
    public SuperDB.rowIds superID;

    #endregion
    #region GENERAL METHODS

    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data, overrideTargetIndex, targetOverride, isSureHit);       
    }

    #endregion
}
