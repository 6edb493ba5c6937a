/*
 * Looks up display text by key in the game's string table, picking the Russian or English column,
 * and returns the key itself when the controller or the key is missing.
 */
using UnityEngine;

public static class Localizator
{
    static bool forceEng = true;

    public static SystemLanguage GetLanguage()
    {
        return Application.systemLanguage;
    }

    public static string s(string s)
    {
        if (null == GameController.instance)
            return s;
        // With forceEng set to true, the English column is used even on a Russian system.
        if (GetLanguage() == SystemLanguage.Russian && !forceEng)
        {
            if (GameController.instance.gameStatic.Strings.ContainsKey(s))
                return GameController.instance.gameStatic.Strings[s].string_ru;
        }
        else
        {
            if (GameController.instance.gameStatic.Strings.ContainsKey(s))
                return GameController.instance.gameStatic.Strings[s].string_en;
        }

        Debug.Log("Localizator key not found: " + s);
        return s;
    }

}
