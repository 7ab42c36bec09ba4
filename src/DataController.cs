/*
 * MonoBehaviour component with an explicit empty constructor and no other members.
 */
using UnityEngine;

public class DataController : MonoBehaviour {

    public DataController()
    {

    }
}
