// Plays the engine's part: builds the scene that the editor would load, runs frames, and clicks the
// button named or labelled by each line typed. An optional argument names another Resources folder.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Build sets this, and Print and the Back button's handler read its two pages.
    /// </summary>
    public static UIGame ui;

    public static void Build(string resources = null)
    {
        // Reset comes first, so a second Build starts from an empty scene with no prefabs and
        // reloaded PlayerPrefs, and does not add to the last scene.
        Host.Reset(resources);
        var menu = new GameObject("MenuUI");
        var main = Child("MainPage", menu);
        main.AddComponent<MainPage>().content = Child("Content", main);
        var theme = Child("ThemePage", menu);
        var page = theme.AddComponent<ThemePage>();
        page.image = Child("image", theme).AddComponent<RawImage>();
        page.description = Child("description", theme).AddComponent<Text>();
        // Every field is wired before the first Host.Frame, since Frame calls each script's Start
        // on its first run.
        ui = new GameObject("Script").AddComponent<UIGame>();
        ui.mainPage = main;
        ui.themePage = theme;
        AddButton(Child("btnDownload", theme), "Скачать", page.LoadImage);
        AddButton(Child("btnBack", theme), "Назад", () => ui.SetMenu("MAINPAGE"));
        // Resources.Load of this path gives a Prefab whose Instantiate calls this factory, so each
        // tile is built afresh; the tile gets no label, so Click finds it by its description text.
        Host.RegisterPrefab("Prefabs/Theme", () =>
        {
            var tile = new GameObject("Theme");
            var icon = tile.AddComponent<ThemeIcon>();
            icon.icon = Child("icon", tile).AddComponent<RawImage>();
            icon.description = Child("description", tile).AddComponent<Text>();
            AddButton(tile, null, icon.LoadThemePage);
            return tile;
        });
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void AddButton(GameObject obj, string label, Action onClick)
    {
        obj.AddComponent<Button>().onClick.AddListener(onClick);
        if (label != null) Child("label", obj).AddComponent<Text>().text = label;
    }

    /// <summary>Runs frames until the downloads have ended and their results are applied.</summary>
    public static void Settle()
    {
        // The do runs at least one frame, so Start runs even with no downloads; the Sleep gives
        // background downloads time, and the last Frame gives scripts one more Update after the
        // pending count reached zero.
        do
        {
            Host.Frame();
            Thread.Sleep(10);
        } while (Host.Downloading);
        Host.Frame();
    }

    /// <summary>Clicks the active, interactable button whose name or label (its first Text) is the given one.</summary>
    public static bool Click(string name)
    {
        // Buttons come in creation order and only from active objects, so the first match wins; a
        // label is matched through the first Text in the button or below it, so a theme tile
        // matches by its description.
        var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b =>
            b.interactable && (b.name == name || b.GetComponentInChildren<Text>()?.text == name));
        button?.onClick.Invoke();
        return button != null;
    }

    static void Print()
    {
        // The shown page is the one at x 0; First throws when neither page is there.
        var page = new[] { ui.mainPage, ui.themePage }.First(p => p.transform.localPosition.x == 0);
        Console.WriteLine("== " + page.name);
        foreach (var part in page.GetComponentsInChildren<Component>())
        {
            if (part is Text text) Console.WriteLine(text.text);
            if (part is RawImage image) Console.WriteLine(image.name + ": " + (image.texture == null ? "empty" : image.texture.width + "x" + image.texture.height));
        }
    }

    static void Main(string[] args)
    {
        Build(args.FirstOrDefault());
        Settle();
        Print();
        // Print runs after each typed line is clicked and settled; the loop ends when ReadLine
        // gives null at the end of input.
        for (string line; (line = Console.ReadLine()) != null; Print())
        {
            if (!Click(line)) Console.WriteLine("No button: " + line);
            Settle();
        }
    }
}
