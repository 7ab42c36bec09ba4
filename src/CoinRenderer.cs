/*
 * Pooled coin pop-up ("CoinEffect" in the Effects pool) that shows the coins a shifty block gave
 * and returns to the pool after lifeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class CoinRenderer : MonoBehaviour
{
    public Text coinLabel;
    public float lifeTime = 1f;

    void OnDisable()
    {
        CancelInvoke();
    }

    public void SetupCoinRenderer(int coinAmount)
    {
        coinLabel.text = string.Format("+{0}", coinAmount);

        CancelInvoke("Despawn");
        Invoke("Despawn", lifeTime);
    }

    void Despawn()
    {
        PoolManager.Pools["Effects"].Despawn(transform);
    }
}
