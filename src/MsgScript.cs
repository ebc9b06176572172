/*
 * Shows a modal message box. On Start it reparents the box under the object named MenuUI and
 * centres it. Pressing OK destroys the box and re-enables the other buttons through UIGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgScript : MonoBehaviour
{
    public GameObject box;
    public Text msg;
    public Button btnOk;

	// Use this for initialization
	void Start () 
    {
        foreach (GameObject obj in FindObjectsOfType<GameObject>())
        {
            if (obj.name.Equals("MenuUI"))
            {
                box.transform.parent = obj.transform;
                // Moves MenuUI itself, not the box, to the end of its parent's children so it
                // draws after its siblings.
                obj.transform.SetAsLastSibling();
                break;
            }
        }
        // The transform is reset after reparenting so the box sits centred at unit scale.
        box.transform.localScale = Vector3.one;
        box.transform.localRotation = Quaternion.identity;
        box.transform.localPosition = new Vector3(0f, 0f, 0f);

        btnOk.onClick.AddListener(() => btnOkOnClick());
      
        
	}

    private void btnOkOnClick()
    {
        Destroy(box);
        // This needs an object named Script that carries a UIGame.
        GameObject.Find("Script").GetComponent<UIGame>().SetInteractable(true);
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    public void SetMsg(string msg)
    {
        this.msg.text = msg;
    }
}
