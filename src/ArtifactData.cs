/*
 * Asset holding a list of artifact stats, created from the editor's Create menu.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu]
public class ArtifactData : ScriptableObject {

    public List<ArtifactStats> stats = new List<ArtifactStats>();
}
