/*
 * Runs a 10 by 10 same-color popping game whose board holds nullable colors, with row 0 at the
 * bottom. Tapping a group of two or more clears it and adds score and coins. Blocks then fall,
 * empty columns close, and the board is checked for any move left. The color-change prop stores
 * the chosen cell, opens the ChangeColorUI panel and waits for ChangeColor. Start restores a game
 * saved earlier, once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum BlockColor
{
    Red,
    Yellow,
    Blue,
    Green,
    Purple,
}

public class PopstarLogic : SingletonMono<PopstarLogic>
{
    public const int Size = 10;

    /// <summary>
    /// Indexed [row, column]; null is an empty cell.
    /// </summary>
    public BlockColor?[,] board = new BlockColor?[Size, Size];
    public int score;
    public int coin;

    /// <summary>
    /// Cell picked by ChangeColorBlock and repainted by ChangeColor.
    /// </summary>
    private int changeRow;
    private int changeColumn;

    private void Start()
    {
        GameSaveData save = SaveData.loadedGame;
        if (save == null)
        {
            Deal();
            return;
        }
        // Consumed so a later game deals a fresh board.
        SaveData.loadedGame = null;
        score = save.score;
        coin = save.coin;
        for (int i = 0; i < save.blocks.Length; i++)
        {
            // Blocks are stored row by row: index 23 is row 2, column 3; a negative value means
            // empty.
            board[i / Size, i % Size] = save.blocks[i] < 0 ? null : (BlockColor)save.blocks[i];
        }
    }

    public void Deal()
    {
        for (int row = 0; row < Size; row++)
        {
            for (int column = 0; column < Size; column++)
            {
                board[row, column] = (BlockColor)Helper.RandomRange(0, 5);
            }
        }
    }

    public void OnClickBlock(int row, int column)
    {
        List<(int row, int column)> group = FindGroup(row, column);
        if (group.Count < 2)
        {
            return;
        }
        foreach (var block in group)
        {
            board[block.row, block.column] = null;
        }
        // Score grows with the square of the group size: 4 blocks give 4*4*5 = 80.
        score += group.Count * group.Count * 5;
        coin += group.Count;
        Collapse();
        CheckOver();
    }

    public void ChangeColorBlock(int row, int column)
    {
        if (board[row, column] == null)
        {
            return;
        }
        // Prop type 1 is the color change; with none left, the warning popup opens instead.
        if (SaveData.playerData.GetPropTimes(1) <= 0)
        {
            Popup.Show<PropsWarnPopup>(PopupIDs.PropsWarn);
            return;
        }
        changeRow = row;
        changeColumn = column;
        StartCoroutine(ShowChangeColor());
    }

    private IEnumerator ShowChangeColor()
    {
        var panel = (ChangeColorUI)UIController.Instance.EnableScene(Panel_ID.UI_ChangeColor);
        // Waits one frame after enabling the panel before placing the brush.
        yield return null;
        // Subtracting 4.5 centers the board on the origin: column 0 maps to x -4.5 and column 9 to
        // 4.5.
        panel.UpdateBrushPos(new Vector2(changeColumn - 4.5f, changeRow - 4.5f), board[changeRow, changeColumn].Value, changeColumn);
    }

    public void ChangeColor(BlockColor color)
    {
        board[changeRow, changeColumn] = color;
        SaveData.playerData.AddPropTimes(1, -1);
        GameEventCenter.Broadcast(Event_Type.PropsAmountChange);
        CheckOver();
    }

    private List<(int row, int column)> FindGroup(int row, int column)
    {
        var group = new List<(int row, int column)>();
        BlockColor? color = board[row, column];
        if (color == null)
        {
            return group;
        }
        group.Add((row, column));
        // Breadth-first fill that uses the list itself as the queue; Contains keeps each cell
        // once.
        for (int i = 0; i < group.Count; i++)
        {
            var (r, c) = group[i];
            foreach (var next in new[] { (r + 1, c), (r - 1, c), (r, c + 1), (r, c - 1) })
            {
                if (next.Item1 >= 0 && next.Item1 < Size && next.Item2 >= 0 && next.Item2 < Size
                    && board[next.Item1, next.Item2] == color && !group.Contains(next))
                {
                    group.Add(next);
                }
            }
        }
        return group;
    }

    private void Collapse()
    {
        // Each column keeps its blocks in order from the bottom; columns with none are dropped, so
        // later ones shift left.
        var columns = new List<List<BlockColor?>>();
        for (int column = 0; column < Size; column++)
        {
            var blocks = new List<BlockColor?>();
            for (int row = 0; row < Size; row++)
            {
                if (board[row, column] != null)
                {
                    blocks.Add(board[row, column]);
                }
            }
            if (blocks.Count > 0)
            {
                columns.Add(blocks);
            }
        }
        // A fresh array is filled from the kept columns: if column 2 is empty, old column 3 lands
        // in column 2.
        board = new BlockColor?[Size, Size];
        for (int column = 0; column < columns.Count; column++)
        {
            for (int row = 0; row < columns[column].Count; row++)
            {
                board[row, column] = columns[column][row];
            }
        }
    }

    private void CheckOver()
    {
        for (int row = 0; row < Size; row++)
        {
            for (int column = 0; column < Size; column++)
            {
                BlockColor? color = board[row, column];
                // Checking only up and right from each cell still covers every adjacent pair.
                if (color != null && ((row + 1 < Size && board[row + 1, column] == color) || (column + 1 < Size && board[row, column + 1] == color)))
                {
                    return;
                }
            }
        }
        // No equal neighbors anywhere, an empty board included, queues the continue popup.
        Popup.ShowEnQueue<PopUpContinueGame>(PopupIDs.ContinueGame);
    }
}
