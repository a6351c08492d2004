/*
 * Registers the level-select scene and a level-icon prefab, kept in levelIcon. Build gives a
 * single LevelSelect a page holder whose SelectType1 is shared by the LevelListMaker and the
 * PagePoint1 dots, so the list and the dots follow the same page selector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level list: one icon a level, three to a page, with the page dots.
/// </summary>
public static class LevelSelectScene
{
    // Also the icon of the Garage's level panel.
    internal static GameObject levelIcon;

    public static void Register()
    {
        Host.RegisterScene("LevelSelect", Build);
        levelIcon = Host.Prefab(Icon);
    }

    static GameObject Icon()
    {
        Button b = Make.Button("LevelIcon", null);
        LevelIcon icon = b.gameObject.AddComponent<LevelIcon>();
        // The button's click goes to the icon's own OnClick.
        b.onClick.AddListener(icon.OnClick);
        icon.levelText = Make.Text("LevelNumber", b.transform);
        icon.levelText2 = Make.Text("LevelNumberShadow", b.transform);
        icon.lockimage = Make.UI("LevelLock", b.transform);
        icon.star = Make.UI("LevelStars", b.transform);
        icon.stars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // The stars are named Star1 to Star3 and sit under the LevelStars object.
            icon.stars[i] = Make.Image("Star" + (i + 1), icon.star.transform);
        }
        icon.lightStar = new Sprite { name = "LightStar" };
        icon.darkStar = new Sprite { name = "DarkStar" };
        return b.gameObject;
    }

    static void Build()
    {
        Main.Sington();
        GameObject root = Make.UI("LevelSelect");
        LevelSelect select = root.AddComponent<LevelSelect>();
        GameObject pages = Make.UI("LevelPages", root.transform);
        select.pageSelect = pages.AddComponent<SelectType1>();
        select.maker = pages.AddComponent<LevelListMaker>();
        select.maker.levelIcon = levelIcon;
        select.maker.parent = pages.transform;
        // pageCount 3 puts three icons on a page, and the dots are placed 30 apart.
        select.maker.pageCount = 3;
        select.maker.selector = select.pageSelect;
        PagePoint1 dots = Make.AddUI<PagePoint1>("PagePoints", root.transform);
        dots.choosePoint = new Sprite { name = "PointOn" };
        dots.noChoosePoint = new Sprite { name = "PointOff" };
        dots.xDistance = 30;
        dots.selector = select.pageSelect;
        Make.Button("Back", root.transform, select.Back);
    }
}
