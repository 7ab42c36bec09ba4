/// <summary>
/// Game languages. English is value 0, so an unset field reads as English.
/// </summary>
public enum Language
{
    English,
    Japanese,
    German,
    Spanish,
    Chinese,
    Italian,
    French,
    Korean,
    Portuguese,
    Russian
}
