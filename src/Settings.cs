using UnityEngine;

class Settings
{
    private static Settings instance;
    public bool IsSoundEnabled { get; set; }
    private Material[] materials;

    /// <summary>
    /// Runs once, on the first GetInstance call.
    /// </summary>
    private Settings()
    {
        for(int i = 0; i < materials.Length; i++)
        {
            materials[i] = Resources.Load<Material>("Images/Materials/" + i);
        }
    }

    public static Settings GetInstance()
    {
        // Lazy creation with no lock, so it is meant for the main thread only.
        if (instance == null) instance = new Settings();
        return instance;
    }

    public void LoadSettings()
    {

    }

    public void SaveSettings()
    {

    }

}
