/*
 * Singleton registry of HorcruxBlock objects plus one stored beneficiary transform. Blocks add and
 * remove themselves through the public methods, HasHorcruxes reports whether any remain, and
 * UnhookHorcruxes asks every block to unhook.
 */
using System.Collections.Generic;
using UnityEngine;

public class HorcruxManager : MonoBehaviour {

    public static HorcruxManager Instance { get; private set; }

    [SerializeField]
    private List<HorcruxBlock> horcruxes = new List<HorcruxBlock>();

    public Transform beneficiary { get; private set; }

    /// <summary>
    /// Only the first instance is kept; later duplicates destroy their whole GameObject.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public bool HasHorcruxes
    {
        get
        {
            if (horcruxes.Count > 0)
            {
                return true;
            }

            return false;
        }
    }

    public void AddHorcrux(HorcruxBlock h)
    {
        horcruxes.Add(h);
    }

    public void RemoveHorcrux(HorcruxBlock h)
    {
        horcruxes.Remove(h);
    }

    public void SetBeneficiary(Transform t)
    {
        this.beneficiary = t;
    }

    public void UnhookHorcruxes()
    {
        // Walking backwards keeps the loop valid even if an unhook call removes its own entry
        // through RemoveHorcrux.
        for (int i = horcruxes.Count - 1; i >= 0; i--)
        {
            horcruxes[i].UnhookHorcrux();
        }
    }
}
