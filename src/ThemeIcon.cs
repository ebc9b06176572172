/*
 * Backs one entry of the main theme list. MainPage supplies its miniature URL, full link and
 * description. Update polls the miniature download and shows the texture. LoadThemePage hands this
 * entry's data to ThemePage and switches the menu to it. Start needs scene objects named Script
 * and ThemePage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeIcon : MonoBehaviour 
{
    public RawImage icon;
    private Texture2D image2D;

    public Text description;

    private string linkToFullThemeIcon;

    private Texture2D fullImage;

    private bool isLoaded;

    private WWW www;

    private UIGame ui;

    private ThemePage themePage;

    void Start () 
    {
        isLoaded = false;
        ui = GameObject.Find("Script").GetComponent<UIGame>();
        themePage = GameObject.Find("ThemePage").GetComponent<ThemePage>();
    }
	
	void Update () 
    {
	    // This runs every frame. Clearing www after use applies each finished download exactly
	    // once.
	    if(www != null && www.isDone)
        {
            isLoaded = !isLoaded;
            icon.texture = www.texture;
            image2D = www.texture;
            www = null;
        }
        
	}

    public void LoadMiniature(string link)
    {
        www = new WWW(link);
    }

    public void LoadThemePage()
    {
        // Nothing happens until the full link is set and the miniature has arrived.
        if (!string.IsNullOrEmpty(linkToFullThemeIcon) && image2D != null)
        {
            ui.SetMenu(UIGame.Type.THEMEPAGE);
            // The description text becomes the file name under which ThemePage saves the image.
            themePage.FileNameForSave = this.description.text;
            themePage.SetLinkDownload(linkToFullThemeIcon);
            themePage.SetTexture(image2D);
            themePage.SetStartMessage("Нажмите кнопку Скачать, чтобы загрузить скин на устройство.");
        }
    }

    public void SetDescription(string desc)
    {
        description.text = desc;
    }

    public void SetLinkToFullThemeIcon(string link)
    {
        linkToFullThemeIcon = link;
    }

    public string GetLinkToFullThemeIcon()
    {
        return linkToFullThemeIcon;
    }
}
