/*
 * Marker shown at a given world position and hidden again.
 */
using UnityEngine;

public class Brush : MonoBehaviour
{
    public void Init(Vector2 pos)
    {
        gameObject.SetActive(true);
        transform.position = pos;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
