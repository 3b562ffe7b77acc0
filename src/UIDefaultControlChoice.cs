/*
 * Saves the player's first control choice, accelerometer or buttons, in user prefs, marks the
 * choice as made and opens the packages screen.
 */
using UnityEngine;

public class UIDefaultControlChoice : MonoBehaviour
{
    public void ChoiceAccelerometer()
    {
        UserPrefs.Set(UserPrefs.Options.Accelerometer, true);
        LoadNextPanel();
    }

    public void ChoiceButtons()
    {
        UserPrefs.Set(UserPrefs.Options.Accelerometer, false);
        LoadNextPanel();
    }

    void LoadNextPanel()
    {
        GSApp.HasDefaultControlChoised = true;
        UI.instance.ShowPackages();
    }
}
