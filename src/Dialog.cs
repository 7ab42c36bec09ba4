using UnityEngine;


[System.Serializable]
public struct Dialog
{
    // The purpose of using a struct here is so we dont need a line of code for every language when we're using dialog.

    public string ID;
    public string English;
    public string Japanese;
    public string German;
    public string Spanish;
    public string Chinese;
    public string Italian;
    public string French;
    public string Korean;
    public string Portuguese;

    // Returns the text in the currently selected language
    public string dialogText
    {
        get
        {
            string display = string.Empty;

            switch (GameManager.language)
            {
                case 0:
                    display = English;
                    break;

                case 1:
                    display = Japanese;
                    break;

                case 2:
                    display = German;
                    break;

                case 3:
                    display = Spanish;
                    break;
                case 4:
                    display = Chinese;
                    break;

                case 5:
                    display = Italian;
                    break;

                case 6:
                    display = French;
                    break;

                case 7:
                    display = Portuguese;
                    break;

                case 8:
                    display = Korean;
                    break;

                default:
                    display = English;
                    break;
            }
            return display;
        }   
    }
}
