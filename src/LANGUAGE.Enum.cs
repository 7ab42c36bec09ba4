/// <summary>
/// The game's text languages by their index in GameManager.language and in the Google2u rows'
/// columns: the ten of Language, then Indonesian in the eleventh column. Thai and Vietnamese have
/// no column yet, so the language switch never reaches them.
/// </summary>
public enum LANGUAGE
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
    Russian,
    Indonesian,
    Thai,
    Vietnamese
}
