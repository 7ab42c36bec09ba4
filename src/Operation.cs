/// <summary>
/// How a value is applied: overwrite, subtract or add.
/// </summary>
[System.Serializable]
public enum Operation
{
    Overwrite,
    Subtract,
    Addition
}
