/*
 * Panel ids and the base panel class that carries one.
 */
using UnityEngine;

public enum Panel_ID
{
    UI_ChangeColor,
}

public class Panel : MonoBehaviour
{
    public Panel_ID id;
}
