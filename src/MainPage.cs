/*
 * Builds the theme list at startup from the text resource Links/Links. The text is read in groups
 * of five non-empty lines. The first line of a group creates a new Theme prefab under content, and
 * the following lines feed that ThemeIcon its miniature URL, full link and description.
 */
using UnityEngine;

public class MainPage : MonoBehaviour
{
    public GameObject content;

    void Start()
    {
        int i = 0;
        int x = 0;

        float offsetTemp = 10;
        float heightTemp = 150;

        var contentRect = content.GetComponent<RectTransform>();

        // Items are stacked downward 160 units apart (150 height plus 10 gap). For x=0 the item
        // sits at startY, and for x=2 at startY-320.
        float startY = content.transform.position.y/2 - heightTemp / 2;

        GameObject objTheme = null;
        ThemeIcon theme = null;

        TextAsset txt = Resources.Load("Links/Links", typeof(TextAsset)) as TextAsset;

        // Empty lines are dropped so a blank line cannot shift the five-line grouping.
        string[] lines = txt.text.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (string line in lines)
        {
            switch (i)
            {
                case 0:
                    objTheme = Instantiate(Resources.Load("Prefabs/Theme")) as GameObject;
                    // The scale is reset after parenting, because reparenting can change the local
                    // scale.
                    objTheme.transform.parent = content.transform;
                    objTheme.transform.localScale = Vector3.one;
                    theme = objTheme.GetComponent<ThemeIcon>();
                    objTheme.transform.localPosition = new Vector3(
                        contentRect.rect.width / 2, 
                        startY - x * (offsetTemp + heightTemp), 0);
                    x++;
                    break;
                case 1:
                    theme.LoadMiniature(line);
                    break;
                case 2:
                    theme.SetLinkToFullThemeIcon(line);
                    break;
                // Index 3 of each group is skipped.
                case 4:
                    theme.SetDescription(line);
                    break;
            }
            i++;
            if (i == 5)
            {
                i = 0;
            }
        }
    }

    void Update()
    {

    }
}
