/*
 * Turns on or off the first panel in a serialized array whose id matches; EnableScene also returns
 * that panel.
 */
using System;
using UnityEngine;

public class UIController : SingletonMono<UIController>
{
    [SerializeField]
    private Panel[] panels;

    public Panel EnableScene(Panel_ID id)
    {
        Panel panel = Array.Find(panels, p => p.id == id);
        panel.gameObject.SetActive(true);
        return panel;
    }

    public void DisableScene(Panel_ID id)
    {
        Array.Find(panels, p => p.id == id).gameObject.SetActive(false);
    }
}
