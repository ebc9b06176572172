/*
 * A lazily created single instance holds the sound flag and stores it in PlayerPrefs as 1 or 0.
 */
using UnityEngine;

class Settings
{
    private static Settings instance;
    public bool IsSoundEnabled { get; set; }
    private Material[] materials;

    private Settings()
    {
        // One slot per placeholder material under Resources/Images/Materials.
        materials = new Material[1];
        for(int i = 0; i < materials.Length; i++)
        {
            materials[i] = Resources.Load<Material>("Images/Materials/" + i);
        }
    }

    public static Settings GetInstance()
    {
        // The object is built on the first call, and every later call returns the same one.
        if (instance == null) instance = new Settings();
        return instance;
    }

    public void LoadSettings()
    {
        // When the key is missing, the current value is kept.
        if (PlayerPrefs.HasKey("IsSoundEnabled")) IsSoundEnabled = PlayerPrefs.GetInt("IsSoundEnabled") == 1;
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetInt("IsSoundEnabled", IsSoundEnabled ? 1 : 0);
        // Save writes the prefs out now instead of waiting for exit.
        PlayerPrefs.Save();
    }

}
