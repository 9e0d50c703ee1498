/*
 * Plays a named animation state on this object's Animator.
 */
using UnityEngine;

public class Role : MonoBehaviour
{
    public void PlayUIAnim(string animName, bool loop)
    {
        GetComponent<Animator>().Play(animName);
    }
}
