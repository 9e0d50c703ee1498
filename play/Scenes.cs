/*
 * Builds, through Build and Engine, every prefab and both scenes the scripts load. Register must
 * run first: it makes the tip, role, pet and popup prefabs and keeps the popups in an array. It
 * then stores the Menu and Game builders in Engine.Scenes under those names. Both builders share
 * Common and Overlay. They wire fields with Build.Set before Build.UI, so UI keeps those values
 * and fills only the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs and the two scenes, in the states the scripts assume.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Popup prefabs ordered by PopupIDs value; Overlay hands this same array to each scene's
    /// PopupWindowUI.
    /// </summary>
    static GameObject[] popups;

    public static void Register()
    {
        var tip = Engine.NewPrefab("GameTips/Tip");
        Build.UI<PopUpTipsUI>(tip);
        // The tip's controller has an on clip and an off clip of half a second each; off calls
        // hide at its end.
        tip.GetComponent<Animator>().runtimeAnimatorController = Controller(Clip("on", 0.5f), Clip("off", 0.5f, "hide"));
        // Seven role prefabs, Roles/Role0 to Role6, each with an Animator and a Role; two plain
        // pet prefabs follow.
        for (int id = 0; id < 7; id++) Engine.NewPrefab("Roles/Role" + id).AddComponent<Animator>().gameObject.AddComponent<Role>();
        for (int id = 0; id < 2; id++) Engine.NewPrefab("Pets/Pet" + id);
        // Sorting by key fixes the array order, whatever order the initializer lists the entries
        // in.
        popups = new Dictionary<PopupIDs, GameObject>
        {
            [PopupIDs.NewSkin] = NewSkin(),
            [PopupIDs.GetAsset] = Popup<GetAssetPopup>(true),
            [PopupIDs.GameOver] = GameOver(),
            [PopupIDs.ContinueGame] = Popup<PopUpContinueGame>(false, ("CloseButton", "OnClickDontContinue")),
            [PopupIDs.Pause] = Popup<PausePopup>(false),
            [PopupIDs.Setting] = Popup<SettingPopup>(true),
            [PopupIDs.Query] = Popup<QueryPopup>(false),
            [PopupIDs.Store] = Popup<StorePopUp>(false),
            [PopupIDs.PropsWarn] = Popup<PropsWarnPopup>(true),
            [PopupIDs.AdForTool] = Popup<AdForToolPopup>(false),
            [PopupIDs.BoxRwd] = Box(),
            [PopupIDs.NewCup] = Popup<UnlockNewCup>(true),
        }.OrderBy(p => p.Key).Select(p => p.Value).ToArray();
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Game"] = Game;
    }

    /// <summary>
    /// An endEvent adds one animation event at the clip's last moment calling that function;
    /// without one the clip has no events.
    /// </summary>
    static AnimationClip Clip(string name, float length, string endEvent = null) => new AnimationClip
    {
        name = name,
        length = length,
        events = endEvent == null ? new AnimationEvent[0] : new[] { new AnimationEvent { time = length, functionName = endEvent } },
    };

    static RuntimeAnimatorController Controller(params AnimationClip[] clips) => new RuntimeAnimatorController { animationClips = clips };

    static GameObject Popup<T>(bool closeButton, params (string field, string method)[] buttons) where T : PopupWindowContainer
    {
        var go = Engine.NewPrefab("Popups/" + typeof(T).Name);
        var popup = Build.UI<T>(go, buttons);
        // With closeButton, an extra button named Hide calls the popup's Hide.
        if (closeButton) Build.NewButton(go.transform, "Hide", popup.Hide);
        return go;
    }

    static GameObject NewSkin()
    {
        // got and reject are Text fields, so Build.UI has already made them as children. reject is
        // then renamed Hide and made a button, so click Hide closes this popup.
        var go = Popup<UnlockNewSkin>(false, ("adBtn", "OnClickAdGet"), ("closeBtn", "Hide"));
        var skin = go.GetComponent<UnlockNewSkin>();
        Build.Get<Text>(skin, "got").text = "已获得";
        var reject = Build.Get<Text>(skin, "reject");
        reject.text = "拒绝";
        reject.gameObject.name = "Hide";
        reject.gameObject.AddComponent<Button>().onClick.AddListener(skin.Hide);
        return go;
    }

    static GameObject GameOver()
    {
        var go = Popup<PopUpGameOver>(false, ("AdRewardButton", "OnClickADReward"), ("CloseButton", "OnClockNoThanks"));
        var over = go.GetComponent<PopUpGameOver>();
        // Both buttons and BestScore start hidden.
        foreach (var hidden in new[] { "AdRewardButton", "CloseButton", "BestScore" }) Build.Get<GameObject>(over, hidden).SetActive(false);
        Build.Get<GameObject>(over, "BestScore").AddComponent<Image>().sprite = Resources.Load<Sprite>("best");
        Build.Get<ParticleSystem>(over, "coinEffect").gameObject.SetActive(false);
        // The three coin texts start at scale zero, which also keeps them off Host's screen, and
        // become the popup's items array.
        var items = new[] { "coinText", "extraCoin", "skinProfitCoin" }.Select(f => Build.Get<Text>(over, f).transform).ToArray();
        foreach (var item in items) item.localScale = Vector3.zero;
        Build.Set(over, "items", items);
        return go;
    }

    static GameObject Box()
    {
        var entity = Build.UI<BoxRwdUIEntity>(Engine.NewPrefab("UI/BoxRwdUIEntity"));
        // Desc starts at scale zero and _desc is moved under it, so the description is not printed
        // while Desc stays at that scale.
        var desc = Build.Get<Transform>(entity, "Desc");
        desc.localScale = Vector3.zero;
        Build.Get<Text>(entity, "_desc").transform.SetParent(desc);
        var go = Popup<BoxRwdPopup>(false, ("ClostButton", "Hide"));
        // The filled entity becomes the popup's boxRwdUIPrefab.
        Build.Set(go.GetComponent<BoxRwdPopup>(), "boxRwdUIPrefab", entity);
        var box = Build.Child<OpenBox>(go.transform, "box");
        // The box's single open clip lasts one second and calls OpenBoxFinish at its end.
        box.gameObject.AddComponent<Animator>().runtimeAnimatorController = Controller(Clip("open", 1f, "OpenBoxFinish"));
        return go;
    }

    /// <summary>
    /// Objects both scenes need, created before each scene's own ones.
    /// </summary>
    static void Common()
    {
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("AudioPlayer").AddComponent<AudioPlayer>();
        new GameObject("SceneTransition").AddComponent<SceneTransition>();
        new GameObject("ObjectPoolMgr").AddComponent<ObjectPoolMgr>();
    }

    /// <summary>
    /// Parents every red point under the manager and hands it the array; the Game scene passes
    /// none. Each scene also gets a PopupTips and a PopupWindowUI holding the shared popup array.
    /// </summary>
    static void Overlay(RedPoint[] dots)
    {
        var mgr = new GameObject("RedPointMgr");
        foreach (var dot in dots) dot.transform.SetParent(mgr.transform);
        Build.Set(mgr.AddComponent<RedPointMgr>(), "redPoints", dots);
        new GameObject("PopupTips").AddComponent<PopupTips>();
        Build.Set(new GameObject("PopupWindowUI").AddComponent<PopupWindowUI>(), "popups", popups);
    }

    static void Menu()
    {
        Common();
        new GameObject("RoleMgr").AddComponent<RoleMgr>();
        new GameObject("DecorationManager").AddComponent<DecorationManager>();
        Build.UI<PlayerAssetUI>(new GameObject("PlayerAssetUI"));
        Build.UI<PlayerCoinUI>(new GameObject("PlayerCoinUI"));
        Build.UI<PlayerGemUI>(new GameObject("PlayerGemUI"));
        Build.UI<PlayerScoreUI>(new GameObject("PlayerScoreUI"));

        var ui = new GameObject("Role_Cup_PetUI");
        var view = Build.Child(ui.transform, "RoleView");
        var roleView = view.AddComponent<RoleView>();
        // Set before Build.UI, so the non-null scrollView is kept instead of being replaced by a
        // new child.
        Build.Set(roleView, "scrollView", view.AddComponent<RoleCostumeScrollView>());
        Build.UI<RoleView>(view);
        var ctr = ui.AddComponent<Role_Cup_PetUI>();
        foreach (var tab in new[] { "Role", "Cup", "Pet" })
        {
            var go = Build.Child(ui.transform, tab);
            // The Button comes before SwitchScrollViewBtn is filled. Each tab goes into the field
            // named after it, so Cup goes into cupBtn.
            go.AddComponent<Button>();
            Build.Set(ctr, tab.ToLower() + "Btn", Build.UI<SwitchScrollViewBtn>(go));
        }
        Build.Set(ctr, "roleView", roleView);
        // Run last, so roleView and the three tab fields, already set, are skipped.
        Build.UI<Role_Cup_PetUI>(ui);

        // One red point for each RedPointType value, named dot plus its type.
        Overlay(Enum.GetValues<RedPoint.RedPointType>().Select(type =>
        {
            var dot = new GameObject("dot " + type).AddComponent<RedPoint>();
            dot.redPointType = type;
            return dot;
        }).ToArray());
    }

    static void Game()
    {
        Common();
        new GameObject("GameLogic").AddComponent<GameLogic>();
        new GameObject("PopstarLogic").AddComponent<PopstarLogic>();
        var ui = new GameObject("UIController");
        var panel = Build.Child(ui.transform, "ChangeColorUI");
        var changeColor = panel.AddComponent<ChangeColorUI>();
        var container = Build.Child(panel.transform, "container");
        var colors = Build.Child(container.transform, "colors");
        // Five color buttons named OnClickColor 0 to 4; each lambda keeps its own i.
        Build.Set(changeColor, "colorBlock", Enumerable.Range(0, 5)
            .Select(i => Build.NewButton(colors.transform, "OnClickColor " + i, () => changeColor.OnClickColor(i)).gameObject).ToArray());
        Build.Set(changeColor, "container", container.transform);
        Build.Set(changeColor, "colors", colors.transform);
        var brush = Build.Child<Brush>(ui.transform, "Brush");
        brush.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("brush");
        // The brush starts hidden, with its sprite already loaded.
        brush.gameObject.SetActive(false);
        Build.Set(changeColor, "brush", brush);
        // Filled after the Set calls, so container, colors, colorBlock and brush keep their
        // values.
        Build.UI<ChangeColorUI>(panel);
        changeColor.id = Panel_ID.UI_ChangeColor;
        // The panel starts inactive and is the only panel UIController gets.
        panel.SetActive(false);
        Build.Set(ui.AddComponent<UIController>(), "panels", new Panel[] { changeColor });
        Overlay(new RedPoint[0]);
    }
}
