/*
 * Keeps a selected index into a list of role configs; left and right steps move it by one and
 * report it to the callback only while it stays within the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleCostumeScrollView : MonoBehaviour
{
    private List<RoleConfig> items = new List<RoleConfig>();
    private Action<int> onSelectionChanged;
    private int index;

    public void UpdateData(List<RoleConfig> data)
    {
        items = data;
    }

    public void OnSelectionChanged(Action<int> callback)
    {
        onSelectionChanged = callback;
    }

    public void Jump2(int target)
    {
        // Sets the index without invoking the selection callback.
        index = target;
    }

    public void OnSelectLeft()
    {
        Select(index - 1);
    }

    public void OnSelectRight()
    {
        Select(index + 1);
    }

    private void Select(int target)
    {
        if (target < 0 || target >= items.Count)
        {
            return;
        }
        index = target;
        onSelectionChanged?.Invoke(index);
    }
}
