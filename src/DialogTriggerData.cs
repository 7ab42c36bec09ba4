using System.Collections.Generic;
using UnityEngine;
using System;


[Serializable]
public class DialogTriggerData : ScriptableObject
{
     // Triggers are saved with TriggerIndex. Meaning, potential dialog issues may arise after TriggerIndex has been updated.
    public List<DialogTriggerEntry> dialogTriggerEntries;
}
