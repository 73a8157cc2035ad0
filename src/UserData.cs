/*
 * Stores player progress and settings in PlayerPrefs under the keys clearstage, mute and sen. Each
 * getter writes a default when its key is missing (1, "False" and 1) and returns it. Each setter
 * saves at once.
 */
using UnityEngine;

public static class UserData
{
    public static void SetClearStageIndex(int index)
    {
        // The first write stores the index as given, and later writes are capped at 30, so 31
        // stores 30.
        if (!PlayerPrefs.HasKey("clearstage"))
        {
            PlayerPrefs.SetInt("clearstage", index);
        }
        else
        {
            if(index < 30)
            {
                PlayerPrefs.SetInt("clearstage", index);
            }
            else
            {
                PlayerPrefs.SetInt("clearstage", 30);
            }
        }

        PlayerPrefs.Save();
    }

    public static int GetClearStageIndex()
    {
        if (!PlayerPrefs.HasKey("clearstage"))
        {

            // A default of 1 leaves only stage 1 unlocked in StageSelect.
            PlayerPrefs.SetInt("clearstage", 1);
            return PlayerPrefs.GetInt("clearstage");
        }
        else
        {
            return PlayerPrefs.GetInt("clearstage");
        }
    }


    public static void SetSound(string mutestate)
    {
        PlayerPrefs.SetString("mute", mutestate);
        PlayerPrefs.Save();
    }

    public static void SetSen(float sen)
    {
        PlayerPrefs.SetFloat("sen", sen);
        PlayerPrefs.Save();
    }

    public static string GetSoundState()
    {
        if (!PlayerPrefs.HasKey("mute"))
        {
            // Uses bool.FalseString so SoundMnanger's bool.Parse can read it.
            PlayerPrefs.SetString("mute", bool.FalseString);
            return PlayerPrefs.GetString("mute");
        }
        else
        {
            return PlayerPrefs.GetString("mute");
        }


    }
    public static float GetSen()
    {
        if (!PlayerPrefs.HasKey("sen"))
        {
            PlayerPrefs.SetFloat("sen", 1);
            return PlayerPrefs.GetFloat("sen");
        }
        else
        {
            return PlayerPrefs.GetFloat("sen");
        }

    }
}
