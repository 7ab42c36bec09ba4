/*
 * Empty class with no members and no enum definitions.
 */
using UnityEngine;

public class Enums 
{
}
