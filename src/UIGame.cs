/*
 * Switches between the main page and the theme page by sliding them horizontally. SetMenu picks a
 * page, and it has a string overload for inspector-bound events. SetInteractable turns off every
 * button except dialog buttons while a message box is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
    {
        /// <summary>
        /// MAINPAGE and THEMEPAGE name the two pages that SetMenu can show.
        /// </summary>
        public enum Type 
        {
            MAINPAGE, THEMEPAGE
        }

        public GameObject mainPage;
        public GameObject themePage;

        private UIThemeIcon[] themeIcons;
        
        void Start () 
        {
            // The main page is shown first.
            SetMenu(Type.MAINPAGE);
        }

        void Update () 
        {

        }

        public void SetMenu(Type type)
        {
            switch (type)
            {
                case Type.MAINPAGE :
                    // Leaving the theme page clears its preview texture.
                    themePage.GetComponent<ThemePage>().Clear();
                    SetScreenPage(mainPage);
                    break;

                case Type.THEMEPAGE :
                 
                    SetScreenPage(themePage);
                    break;

            }
        }

        public void SetScreenPage(GameObject page)
        {
            // Both pages move off-screen to x = -608, and then the chosen page moves to x = 0. The
            // y positions are kept.
            mainPage.transform.localPosition = new Vector3(-608, mainPage.transform.localPosition.y);
            themePage.transform.localPosition = new Vector3(-608, themePage.transform.localPosition.y);
            page.transform.localPosition = new Vector3(0, page.transform.localPosition.y);
        }

        public void SetMenu(string type)
        {
            // Strings other than the two page names are ignored.
            switch(type)
            {
                case "MAINPAGE" :
                    SetMenu(Type.MAINPAGE);
                    break;
                case "THEMEPAGE":
                    SetMenu(Type.THEMEPAGE);
                    break;
            }
        }

        public void SetInteractable(bool val)
        {
            foreach (Button btn in FindObjectsOfType<Button>())
            {
                // btnOk and btnCancel stay active, so a dialog can still be closed while the other
                // buttons are disabled.
                if(!btn.name.Equals("btnOk") && !btn.name.Equals("btnCancel"))
                    btn.interactable = val;
            }
        }
           
    }
