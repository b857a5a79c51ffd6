/*
 * Finds the Theme components under this object on wake and, on Start, activates the theme whose
 * name matches the one saved in PlayerPrefs. ActivateTheme deactivates the previous theme and
 * passes the new theme number to WeaveManager. It then resets the board and Mover and saves the
 * choice. A themeNum of -1 marks the random theme, which is saved as "RANDOM". The static helpers
 * count owned or affordable themes against CashManager.cashValue and skip the child named
 * "Random".
 */
using UnityEngine;

public class ThemesManager : MonoBehaviour
{
    public static ThemesManager instance;
    public static Theme selected = null;
    public static string selectedTheme;
    public static Theme[] allThemes;
    static Theme randomTheme = null;

    public bool resetThemes = false;

    void Awake()
    {
        instance = this;
        selectedTheme = PlayerPrefs.GetString("SelectedTheme", "BASIC");

        allThemes = GetComponentsInChildren<Theme>();

        // The random theme must be a child (or deeper) named exactly "Random".
        randomTheme = Utility.RecursiveSearch(transform, "Random").GetComponent<Theme>();
    }

    void Start()
    {
        // If allThemes is empty or no name matches, no theme is activated at all. Themes with
        // themeNum -1 are never matched by name.
        for (int i = 0; i < allThemes.Length; i++)
        {
            if (selectedTheme == "RANDOM")
            {
                ActivateTheme(randomTheme);
                break;
            }
            if (allThemes[i].themeNum > -1 && WeaveManager.instance.themes[allThemes[i].themeNum].name == selectedTheme)
            {
                ActivateTheme(allThemes[i]);
                break;
            }
        }
    }

    public static int UnlockedThemeNum()
    {
        int count = 0;
        for (int i = 0; i < allThemes.Length; i++)
        {
            if (allThemes[i].unlocked && allThemes[i].name != "Random")
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Reports whether any single locked theme costs no more than the current cash, judging each
    /// theme on its own.
    /// </summary>
    public static bool UnlockableThemes()
    {
        for (int i = 0; i < allThemes.Length; i++)
        {
            if (!allThemes[i].unlocked && allThemes[i].price <= CashManager.cashValue && allThemes[i].name != "Random")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Spends a running copy of the cash on locked themes in array order and stops at the first one
    /// it can't pay for. For example, cash 100 with prices 40, 80, 30 yields 1, even though 30
    /// would still fit.
    /// </summary>
    public static int UnlockableThemesNum()
    {
        int count = 0;

        int cash = CashManager.cashValue;
        for (int i = 0; i < allThemes.Length; i++)
        {
            if (!allThemes[i].unlocked && allThemes[i].name != "Random")
            {
                if (cash - allThemes[i].price >= 0)
                {
                    count++;
                    cash -= allThemes[i].price;
                }
                else
                {
                    return count;
                }
            }
        }

        return count;
    }

    public static void ActivateTheme(Theme theme)
    {
        if (selected != null) 
        {
            selected.Deactivate();
        }

        selected = theme;
        // The WeaveManager setter turns -1 into a random pick, so the Reset that follows rebuilds
        // the rows with the new colours.
        WeaveManager.instance.SelectedTheme = theme.themeNum;
        WeaveManager.instance.Reset();
        Mover.Reset();
        Mover.Play();
        selected.Activate();

        // Saves the name held in WeaveManager.themes, which is what Start compares on the next
        // launch.
        PlayerPrefs.SetString("SelectedTheme", theme.themeNum == -1 ? "RANDOM" : WeaveManager.instance.themes[WeaveManager.instance.SelectedTheme].name);
        PlayerPrefs.Save();
    }

}
