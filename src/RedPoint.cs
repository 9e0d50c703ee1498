/*
 * Marker for one notification dot; RedPointMgr reads redPointType to pick which check decides
 * whether the dot is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPoint : MonoBehaviour
{
    public enum RedPointType
    {
        box,
        role_cup,
        upgrade,
        role,
        cup,
        pet,
        gem,
    }

    public RedPointType redPointType;


    /// <summary>
    /// Toggles the whole GameObject.
    /// </summary>
    public void SetActive(bool active) {
        gameObject.SetActive(active);
    }
}
