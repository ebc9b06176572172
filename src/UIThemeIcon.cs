/*
 * Wraps a theme icon GameObject without being a component. The constructor finds the child Images
 * and Text by exact name, and the setters then change those parts. SetState chooses which of the
 * state marker, price panel and hide cover are visible. SetPay shows the price and keeps it in
 * Pay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
  public class UIThemeIcon
    {
        private GameObject obj;
        public int Pay { get;set; }
        private Image state;
        private Image payPanel;
        private Image themeHide;
        private Text pay;
        private Text name;
    
        public enum State 
        {
            CHOSE, CLOSED, NONE
        }

        public UIThemeIcon(GameObject obj)
        {
            this.obj = obj;

            // Children are matched by exact name. If a name appears more than once, the last match
            // is kept.
            foreach(Image img in obj.GetComponentsInChildren<Image>())
            {
                if (img.name.Equals("imgBackgroundPay"))
                {
                    payPanel = img;
                    // The price text is the first Text found under imgBackgroundPay.
                    pay = img.GetComponentInChildren<Text>().GetComponent<Text>();    
                }
                if (img.name.Equals("imgState"))
                {
                    state = img;
                }
                if (img.name.Equals("imgThemeHide"))
                {
                    themeHide = img;
                }

            }

            foreach (Text t in obj.GetComponentsInChildren<Text>())
            {
                if (t.name.Equals("textLabelNameTheme"))
                {
                    name = t;
                }
            }
            
     

           
        }

        /// <summary>
        /// CHOSE shows the choose marker and hides the price and cover. CLOSED shows the closed
        /// marker, the price and the cover. NONE hides all three.
        /// </summary>
        public void SetState(State state)
        {
            switch (state)
            {
                case State.CHOSE :
                    this.state.gameObject.SetActive(true);
                    // The sprite is loaded from Resources on every call.
                    this.state.sprite = Resources.Load<Sprite>("Images/imgStateThemeChoose");
                    payPanel.gameObject.SetActive(false);
                    themeHide.gameObject.SetActive(false);
                    break;

                case State.CLOSED :
                    this.state.gameObject.SetActive(true);
                    this.state.sprite = Resources.Load<Sprite>("Images/imgStateThemeClosed");
                    payPanel.gameObject.SetActive(true);
                    themeHide.gameObject.SetActive(true);
                    break;

                case State.NONE :
                    this.state.gameObject.SetActive(false);
                    payPanel.gameObject.SetActive(false);
                    themeHide.gameObject.SetActive(false);
                    break;
            }
        }

        public void SetNameTheme(string name)
        {
            this.name.text = name;
        }

        public void SetPay(int pay)
        {
            // The int is concatenated with empty text, so 150 becomes "150".
            this.pay.text = pay + string.Empty;
            // The numeric value is kept in Pay so callers can read the price without parsing the
            // label.
            this.Pay = pay;
        }
       
    }
