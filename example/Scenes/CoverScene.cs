using UnityEngine;

/// <summary>
/// The title scene: normal and free mode buttons, and the help panel.
/// </summary>
public static class CoverScene
{
    public static void Register()
    {
        Host.RegisterScene("Cover", Build);
    }

    static void Build()
    {
        Main.Sington();
        Transform ui = Make.UI("Cover").transform;
        CoverCtrl cover = ui.gameObject.AddComponent<CoverCtrl>();
        Make.Button("NormalMode", ui, cover.OnNormalMode);
        Make.Button("FreeMode", ui, cover.OnFreeMode);
        GameObject help = Make.UI("Help", ui);
        HelpCtrl ctrl = help.AddComponent<HelpCtrl>();
        help.SetActive(false);
        Make.Button("HelpButton", ui, () => help.SetActive(true));
        // The "Help" tween piece: hidden until HelpCtrl shows it.
        UITween panel = Make.AddUI<UITween>("HelpPanel", ui);
        panel.tweenName = "Help";
        panel.startHidden = true;
        Make.Text("HelpText", panel.transform, "Load the ore with the loader, carry it with the truck, unload it before the time runs out.");
        Make.Button("HelpBack", panel.transform, ctrl.OnBack);
    }
}
