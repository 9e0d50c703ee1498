/*
 * Base for scroll views that can jump to the item in use.
 */
using UnityEngine;

public abstract class IFancyScrollView : MonoBehaviour
{
    public enum ViewType
    {
        Role,
        Cup,
        Pet,
    }

    public abstract void Jump2RecentUse();
}
