/*
 * One pooled tip view. Init fills the text and position and plays the "on" state, and
 * PopupTips.Update then drives m_Update each frame until the countdown plays "off". hide marks the
 * view for PopupTips to recycle. PoptipsParam carries the prefab name, text, position and display
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class PopUpTipsUI : MonoBehaviour {
    [SerializeField]
    Text content;

    Animator m_anim;

    AnimationClip onAnim;
    static int off = Animator.StringToHash("off");
    static int on = Animator.StringToHash("on");




    float timer = 0;

    void Awake() {
        m_anim = GetComponent<Animator>();
        // The first clip of the controller is taken as the show animation, and its length is added
        // to the countdown.
        onAnim = m_anim.runtimeAnimatorController.animationClips[0];

    }

    public void Init(PoptipsParam _param)
    {
        IsHide = false;
        transform.localScale = Vector3.one;
        RectTransform r = GetComponent<RectTransform>();
        r.localPosition = Vector3.zero;
        if (content != null) {
            content.text = _param.content;
        }

        // A zero position means the tip stays at the local origin set above.
        if (_param.rectlocalPos != Vector2.zero) {
            r.localPosition = _param.rectlocalPos;
        }







        gameObject.SetActive(true);

        m_anim.Play(on);
        // Example: destroyTime 1 and a 0.5 s clip play "off" after 1.5 s of m_Update ticks.
        timer = _param.destroyTime + onAnim.length;

    }

    public void m_Update(float t) {
        if(IsHide)return;
        if (timer > 0) {
            timer -= t;
            // Fires once, on the tick that takes the timer to zero or below.
            if (timer <= 0) {
                m_anim.Play(off);
            }
        }
    }

    public bool IsHide { get; set; }

    public void hide() {
        IsHide = true; //由pooTip管理负责回收和移除
    }

}

public struct PoptipsParam {
    public string content;
    public string poptipsName;
    public Vector2 rectlocalPos;
    public float destroyTime;
    /// <summary>
    /// Defaults to one second on screen at the local origin.
    /// </summary>
    public PoptipsParam(string _poptipsName, string _content) {
        poptipsName = _poptipsName;
        content = _content;
        destroyTime = 1f;
        rectlocalPos = Vector2.zero;
    }
}
