using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message and can toggle an optional logo.
/// </summary>
public class InfoUI : MonoBehaviour 
    {
        public Text text;
        public GameObject logo;
	// Use this for initialization
	void Start () 
        {
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	  
	}

    public void SetText(string msg)
    {
        text.text = msg;
    }

    public void SetActiveLogo(bool val)
    {
        // The logo reference may be left unset in the scene.
        if (logo != null) logo.SetActive(val);
    }
    
}
