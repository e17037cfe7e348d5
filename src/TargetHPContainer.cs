/*
 * Shows a target's HP as text and a bar, reparented under a shared attach object and moved to its
 * target's position each frame.
 */
using UnityEngine;

public class TargetHPContainer : MonoBehaviour
{
    private int maxHP;

    public UILabel hpLabel;
    public UIProgressBar hpGage;

    public Transform attachObject;

    public void Initialize(int maxHP, Transform attachObject)
    {
        this.maxHP = maxHP;

        hpLabel.text = maxHP.ToString();
        this.attachObject = attachObject;

        hpGage.value = 1f;

        this.transform.parent = Common.AttachTargetObject.transform;
        this.transform.localScale = Vector3.one * 4.5f;
    }

    public void Damage (int damageValue, int remainHP)
    {
        hpLabel.text = remainHP.ToString();
        // Fill is remaining over max, so 30 of 120 gives 0.25; the float cast prevents integer
        // division from rounding down to 0.
        hpGage.value = (float)remainHP / maxHP;
        UIHelper.ResetForwardTweener(this.gameObject, true);
    }

    void Update()
    {
        if (null != attachObject)
        {
            this.gameObject.transform.position = attachObject.transform.position;
        }
    }
}
