/*
 * Runs the example's scene over a temporary Resources folder whose Links file points at local test
 * images. The tests then check the tile grid, opening a tile, saving the full image and going
 * back. xUnit builds a new instance per test, so each test gets its own scene and folders, already
 * settled.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinsTests
{
    /// <summary>
    /// Points four folders up from the test binaries, to the stubs/skins images.
    /// </summary>
    static readonly string Skins = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/skins/"));
    readonly ThemeIcon[] tiles;
    readonly ThemePage page;

    /// <summary>The example's scene over a Links file with "\n" endings: a skin, one whose full image fails,
    /// one whose thumbnail fails, and a last group with no full-image line.</summary>
    public SkinsTests()
    {
        var resources = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(resources, "Links"));
        string Link(string file) => new Uri(Skins + file).AbsoluteUri;
        File.WriteAllText(Path.Combine(resources, "Links/Links.txt"), string.Join("\n",
            "Knight", Link("knight_thumb.png"), Link("knight.png"), "-", "Knight",
            "Ninja", Link("ninja_thumb.png"), Link("missing.png"), "-", "Ninja",
            "Ghost", Link("missing.png"), Link("robot.png"), "-", "Ghost",
            "Solo", Link("robot_thumb.png")) + "\n");
        Application.persistentDataPath = Path.Combine(resources, "data");
        Scene.Build(resources);
        Scene.Settle();
        // Tiles come in creation order, so they follow the groups of the Links file.
        tiles = UnityEngine.Object.FindObjectsOfType<ThemeIcon>();
        page = Scene.ui.themePage.GetComponent<ThemePage>();
    }

    [Fact]
    public void MainPageShowsOneTilePerGroupInRows()
    {
        Assert.Equal(new[] { "Knight", "Ninja", "Ghost", null }, tiles.Select(t => t.description.text));
        // One tile per row, each 160 lower: -75, then -235, and so on.
        Assert.Equal(new[] { -75f, -235f, -395f, -555f }, tiles.Select(t => t.transform.localPosition.y));
        // Ghost's thumbnail fails and leaves no texture, read as 0; the others are 32 wide.
        Assert.Equal(new[] { 32, 32, 0, 32 }, tiles.Select(t => t.icon.texture?.width ?? 0));
        Assert.Equal(0, Scene.ui.mainPage.transform.localPosition.x);
    }

    [Fact]
    public void OpeningATileShowsItsPreview()
    {
        // The page is placed off screen with y 5, to show that opening moves only x to 0.
        Scene.ui.themePage.transform.localPosition = new Vector3(-608, 5);
        // Ghost (failed thumbnail) and Solo (no full-image line) are expected not to open the
        // theme page.
        Assert.True(Scene.Click("Ghost"));
        tiles[3].LoadThemePage();
        Assert.Equal(0, Scene.ui.mainPage.transform.localPosition.x);

        Scene.Click("Knight");
        Assert.Equal(new Vector3(0, 5, 0), Scene.ui.themePage.transform.localPosition);
        Assert.Equal(-608, Scene.ui.mainPage.transform.localPosition.x);
        // The preview reuses the tile's thumbnail texture object.
        Assert.Same(tiles[0].icon.texture, page.image.texture);
        Assert.Equal("Нажмите кнопку Скачать, чтобы загрузить скин на устройство.", page.description.text);
        Assert.Equal("Knight", page.FileNameForSave);
    }

    [Fact]
    public void DownloadSavesTheFullImageAsPng()
    {
        Scene.Click("Knight");
        // This save path has folders that do not exist, and the page is expected to keep its start
        // message.
        page.FileNameForSave = "no/such/folder";
        Scene.Click("Скачать");
        Scene.Settle();
        Assert.Equal("Загрузка начата...", page.description.text);

        Scene.Click("Knight");
        Scene.Click("Скачать");
        Scene.Settle();
        var file = Application.persistentDataPath + "/Knight.png";
        Assert.Equal("Файл сохранен в " + file, page.description.text);
        var png = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(file));
        // The saved file is the 64x32 full image, not the thumbnail.
        Assert.Equal((64, 32), (png.Width, png.Height));

        Scene.Click("Ninja");
        Scene.Click("btnDownload");
        Scene.Settle();
        Assert.Equal("Текстура почему-то не была загружена..", page.description.text);
        Assert.False(File.Exists(Application.persistentDataPath + "/Ninja.png"));
    }

    [Fact]
    public void BackShowsTheMainPageAndClearsThePreview()
    {
        Scene.Click("Knight");
        // Another menu name leaves the theme page and its preview in place.
        Scene.ui.SetMenu("SETTINGS");
        Assert.Equal(0, Scene.ui.themePage.transform.localPosition.x);
        Assert.NotNull(page.image.texture);

        Scene.Click("btnBack");
        Assert.Equal(0, Scene.ui.mainPage.transform.localPosition.x);
        Assert.Equal(-608, Scene.ui.themePage.transform.localPosition.x);
        Assert.Null(page.image.texture);
    }
}
