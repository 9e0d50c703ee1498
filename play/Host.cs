/*
 * Drives the game from text. Boot registers the scenes once and loads Menu. Run parses one
 * command, acts on the UI, a popup or the board, advances frames and returns Screen. Screen prints
 * each visible object's text, sprite, button and red point in depth-first order, then the board
 * and score while a PopstarLogic exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the Menu, runs the typed commands and frames, and prints what the screen shows.
/// </summary>
public static class Host
{
    public const float Step = 0.05f;
    /// <summary>
    /// Guards Scenes.Register so a second Boot does not rebuild the prefabs.
    /// </summary>
    static bool registered;

    public static string Boot()
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        SceneManager.LoadScene("Menu");
        Engine.Frame(Step);
        Engine.Frame(Step);
        return Screen();
    }

    public static string Run(string line)
    {
        // Empty entries are dropped so repeated spaces don't shift arguments. An empty line would
        // leave words empty and fail at words[0], which Program avoids by skipping blank lines.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The rest of the line, rejoined, lets button names hold spaces, such as OnClickColor 3.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                // When several visible buttons share the name, the last one in the depth-first
                // walk is clicked.
                var button = Visible().Select(t => t.GetComponent<Button>()).LastOrDefault(b => b != null && b.gameObject.name == rest);
                if (button == null) return "no button " + rest;
                button.onClick.Invoke();
                break;
            case "wait":
                // Runs one frame fewer than the seconds ask for, because every command ends with a
                // frame. For wait 0.5, round(0.5/0.05) = 10, the loop runs 9 and the frame after
                // the switch makes 10.
                for (int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 1; i--) Engine.Frame(Step);
                break;
            case "tap":
                PopstarLogic.Instance.OnClickBlock(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "brush":
                PopstarLogic.Instance.ChangeColorBlock(int.Parse(words[1]), int.Parse(words[2]));
                break;
            case "open":
                Open(words.Skip(1).ToArray());
                break;
            default:
                return "unknown command " + words[0];
        }
        // A second frame runs only when the first Engine.Frame call returns true.
        if (Engine.Frame(Step)) Engine.Frame(Step);
        return Screen();
    }

    static void Open(string[] a)
    {
        int Arg(int i) => int.Parse(a[i]);
        // A popup name not listed is ignored and nothing opens.
        switch (a[0])
        {
            case "Setting": Popup.ShowEnQueue<SettingPopup>(PopupIDs.Setting); break;
            case "Pause": Popup.ShowEnQueue<PausePopup>(PopupIDs.Pause); break;
            case "Query": Popup.ShowEnQueue<QueryPopup>(PopupIDs.Query); break;
            case "PropsWarn": Popup.ShowEnQueue<PropsWarnPopup>(PopupIDs.PropsWarn); break;
            case "Store": Popup.ShowEnQueue<StorePopUp>(PopupIDs.Store).Init(Arg(1)); break;
            case "AdForTool": Popup.ShowEnQueue<AdForToolPopup>(PopupIDs.AdForTool).Init(); break;
            case "NewCup": Popup.ShowEnQueue<UnlockNewCup>(PopupIDs.NewCup).Init(CupSets.Instance.GetCupConfig(Arg(1))); break;
            case "NewSkin":
                // Role picks a role, cup a cup, and any other word a pet; the next argument is the
                // id.
                IRewardConfig config = a[1] == "Role" ? RoleSets.Instance.GetRoleConfig(Arg(2))
                    : a[1] == "cup" ? CupSets.Instance.GetCupConfig(Arg(2)) : PetSets.Instance.GetPetConfig(Arg(2));
                Popup.ShowEnQueue<UnlockNewSkin>(PopupIDs.NewSkin).Init(config, true);
                break;
            // Each later word is one reward written type:number and parsed by Reward.
            case "Box": Popup.ShowEnQueue<BoxRwdPopup>(PopupIDs.BoxRwd).Init(a.Skip(1).Select(Reward).ToList()); break;
        }
    }

    static BoxRwd Reward(string word)
    {
        // Enum.Parse is case-sensitive, so the type must match the enum member exactly, such as
        // coin or Role; the number after the colon fills both Id and amount.
        var p = word.Split(':');
        var type = Enum.Parse<BoxRwdType>(p[0]);
        // Coin rewards get one name and description, and every other type gets the other pair.
        bool coin = type == BoxRwdType.coin;
        return new BoxRwd
        {
            rwdType = type,
            Id = int.Parse(p[1]),
            amount = int.Parse(p[1]),
            _name = coin ? "金币" : "钻石",
            desc = coin ? "用来解锁角色" : "用来购买道具",
            rwdIcon = Resources.Load<Sprite>(p[0]),
        };
    }

    static IEnumerable<Transform> Visible() => Engine.Roots.SelectMany(r => Visible(r.transform)).ToList();

    /// <summary>
    /// An object that is inactive or has x scale 0 hides its whole subtree; otherwise it comes
    /// before its children, in child order.
    /// </summary>
    static IEnumerable<Transform> Visible(Transform t) =>
        !t.gameObject.activeSelf || t.localScale.x == 0 ? Enumerable.Empty<Transform>()
            : new[] { t }.Concat(Enumerable.Range(0, t.childCount).SelectMany(i => Visible(t.GetChild(i))));

    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (var t in Visible())
        {
            var text = t.GetComponent<Text>();
            // Text is printed as parent/name: text.
            if (text != null) sb.AppendLine($"{t.parent?.gameObject.name}/{t.gameObject.name}: {text.text}");
            var image = t.GetComponent<Image>();
            // Buttons print as [name], other objects only when their Image has a sprite; the
            // sprite name follows in angle brackets.
            string sprite = image?.sprite == null ? "" : $" <{image.sprite.name}>";
            if (t.GetComponent<Button>() != null) sb.AppendLine($"[{t.gameObject.name}]{sprite}");
            else if (sprite != "") sb.AppendLine(t.gameObject.name + sprite);
            var dot = t.GetComponent<RedPoint>();
            if (dot != null) sb.AppendLine("(red point " + dot.redPointType + ")");
        }
        if (PopstarLogic.Instance != null)
        {
            var board = PopstarLogic.Instance.board;
            // Rows print from Size - 1 down to 0 because blocks settle at row 0. Each cell shows
            // its color number 0 to 4, or a dot when empty.
            for (int row = PopstarLogic.Size - 1; row >= 0; row--)
            {
                sb.Append(row).Append(' ');
                for (int col = 0; col < PopstarLogic.Size; col++) sb.Append(board[row, col] is BlockColor c ? ((int)c).ToString() : ".");
                sb.AppendLine();
            }
            sb.AppendLine("score " + GameLogic.Instance.GameScore());
        }
        // TrimEnd drops the final newline so the console shows no blank line.
        return sb.ToString().TrimEnd();
    }
}
