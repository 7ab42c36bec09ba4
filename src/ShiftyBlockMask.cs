/*
 * Sets a sprite mask's alpha cutoff from the character's turn count, so more of the masked sprite
 * is cut away as turns pass.
 */
using UnityEngine;

public class ShiftyBlockMask : MonoBehaviour {

    [SerializeField]
    private CombatCharacter characterData;

    [SerializeField]
    private SpriteMask spriteMask;

    public void SetMask()
    {
        float a = 0;
        // Counts 0 and 1 give 0. Counts 2 to 9 give (turnCount − 1) / 10, so 5 gives 0.4. A count
        // of 10 or more, or a negative one, gives 0.9.
        switch(characterData.turnCount)
        {
            case 0:
            a = 0;
            break;
            case 1:
            a = 0;
            break;
            case 2:
            a = 0.1f;
            break;
            case 3:
            a = 0.2f;
            break;
            case 4:
            a = 0.3f;
            break;
            case 5:
            a = 0.4f;
            break;
            case 6:
            a = 0.5f;
            break;
            case 7:
            a = 0.6f;
            break;
            case 8:
            a = 0.7f;
            break;
            case 9:
            a = 0.8f;
            break;
            default:
            a = 0.9f;
            break;
        }
        spriteMask.alphaCutoff = a;
    }

}
