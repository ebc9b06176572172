/*
 * Shows a chosen theme's preview and downloads its full image. ThemeIcon fills in the texture, URL
 * and file name. LoadImage starts the download, and Update waits for it to finish and passes the
 * texture to SaveFile, which writes a PNG and reports the path in the description.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ThemePage : MonoBehaviour
{
    public RawImage image;
    public Texture2D texture;

    public Text description;

    private string url;

    public string FileNameForSave {get; set;}

    private bool isLoaded;

    private WWW www;

    private WWW wwwFullImage;




    void Start () 
    {
        image.texture = null;
        
    }
	
	void Update () 
    {

        // wwwFullImage is cleared so each download is saved once.
        if (wwwFullImage != null && wwwFullImage.isDone)
        {
            SaveFile(wwwFullImage.texture);
            wwwFullImage = null;
        }

	}

    public void SetStartMessage(string s)
    {
        this.description.text = s;
    }

    public void LoadImage()
    {
        this.description.text = "Загрузка начата...";
        // This uses whatever URL SetLinkDownload last stored.
        wwwFullImage = new WWW(url);
    }

    public void SetLinkDownload(string url)
    {
        this.url = url;
    }

    public void SetTexture(Texture2D texture)
    {
        this.image.texture = texture;
    }

    public void Clear()
    {
        this.image.texture = null;
    }
    
    public void SaveFile(Texture2D texture)
    {
        if (texture != null)
        {
            // For example, FileNameForSave "Forest" gives persistentDataPath + "/Forest.png".
            string result = Application.persistentDataPath + "/" + FileNameForSave + ".png";
            File.WriteAllBytes(result, texture.EncodeToPNG());
            description.text = "Файл сохранен в " + result;
        }
        else
        {
            description.text = "Текстура почему-то не была загружена..";
        }
    }
    
}
