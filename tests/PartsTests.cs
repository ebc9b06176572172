/*
 * Checks three UI helpers against hand-built objects: a message box's script, an info panel and a
 * theme tile's wrapper. Each test starts from Host.Reset, either directly or through Scene.Build,
 * so objects from other tests are gone. The message-box test needs Build for the MenuUI object and
 * the Back button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
    [Fact]
    public void MessageBoxSitsUnderMenuUIAndOkUnlocksTheButtons()
    {
        Scene.Build();
        // Everything is wired before the first Host.Frame, which would call the script's Start;
        // the asserts expect that frame to move the box under MenuUI and reset its transform.
        var box = new GameObject("box");
        var script = box.AddComponent<MsgScript>();
        script.box = box;
        script.msg = Scene.Child("msg", box).AddComponent<Text>();
        script.btnOk = Scene.Child("btnOk", box).AddComponent<Button>();
        // These values differ from identity, one and zero, so the reset is visible.
        box.transform.localRotation = new Quaternion(0, 0, 1, 0);
        box.transform.localScale = new Vector3(2, 2, 2);
        box.transform.localPosition = new Vector3(5, 5, 5);
        Host.Frame();
        Assert.Equal("MenuUI", box.transform.parent.name);
        Assert.Equal((Quaternion.identity, Vector3.one, new Vector3(0, 0, 0)),
            (box.transform.localRotation, box.transform.localScale, box.transform.localPosition));
        script.SetMsg("Нет соединения");
        Assert.Equal("Нет соединения", script.msg.text);

        Scene.ui.SetInteractable(false);
        var back = GameObject.Find("btnBack").GetComponent<Button>();
        Assert.False(back.interactable);
        // Click only picks interactable buttons, so a true result also shows that btnOk stayed
        // usable after SetInteractable(false).
        Assert.True(Scene.Click("btnOk"));
        // Find gives null once the box is destroyed and removed from the scene.
        Assert.Null(GameObject.Find("box"));
        Assert.True(back.interactable);
    }

    [Fact]
    public void InfoPanelShowsTextAndTogglesTheLogo()
    {
        Host.Reset();
        var info = new GameObject("info").AddComponent<InfoUI>();
        info.text = info.gameObject.AddComponent<Text>();
        info.SetText("Готово");
        Assert.Equal("Готово", info.text.text);
        // This call comes while logo is still null, and the test expects no exception.
        info.SetActiveLogo(false);
        info.logo = new GameObject("logo");
        info.SetActiveLogo(false);
        Assert.False(info.logo.activeSelf);
        info.SetActiveLogo(true);
        Assert.True(info.logo.activeSelf);
    }

    [Fact]
    public void TileWrapperShowsEachStatesParts()
    {
        Host.Reset();
        var tile = new GameObject("tile");
        var pay = Scene.Child("imgBackgroundPay", tile).AddComponent<Image>();
        var price = Scene.Child("price", pay.gameObject).AddComponent<Text>();
        var state = Scene.Child("imgState", tile).AddComponent<Image>();
        var hide = Scene.Child("imgThemeHide", tile).AddComponent<Image>();
        var name = Scene.Child("textLabelNameTheme", tile).AddComponent<Text>();
        var icon = new UIThemeIcon(tile);
        // Gives the active flags of state, pay and hide in that order; for example, CLOSED shows
        // all three.
        bool[] Shown() => new[] { state, pay, hide }.Select(i => i.gameObject.activeSelf).ToArray();

        icon.SetState(UIThemeIcon.State.CHOSE);
        Assert.Equal(new[] { true, false, false }, Shown());
        Assert.Equal("imgStateThemeChoose", state.sprite.name);
        icon.SetState(UIThemeIcon.State.CLOSED);
        Assert.Equal(new[] { true, true, true }, Shown());
        Assert.Equal("imgStateThemeClosed", state.sprite.name);
        icon.SetState(UIThemeIcon.State.NONE);
        Assert.Equal(new[] { false, false, false }, Shown());

        icon.SetNameTheme("Knight");
        icon.SetPay(30);
        Assert.Equal(("Knight", "30", 30), (name.text, price.text, icon.Pay));
    }
}
