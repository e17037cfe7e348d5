/*
 * Base for target boards. Awake records the scale of targetResourceBase, falling back to this
 * object. DamagedTarget then swells that object briefly and reports the hit to the nearest
 * TargetBoardContatiner above it. For non-weak targets it also blinks an alert texture chosen by
 * the hit's point value. Subclasses override the appear, disappear and hit hooks; the defaults
 * only wait one frame.
 */
using UnityEngine;
using System.Collections;

public class TargetBoardBase : MonoBehaviour {

    public float damagedTargetRescale = 1.1f;
    public float bulletHoleScale = 1.0f;
    public GameObject targetResourceBase;

    public Texture[] alertTextures;

    private Vector3 oriLocalScale;

    public virtual IEnumerator AppearTargetBoard()
    {
        yield return null;
    }
    public virtual IEnumerator DisappearTargetBoard()
    {
        yield return null;
    }

    public virtual void OnDamagedTarget()
    {
    }

    protected void Awake()
    {
        if (null != targetResourceBase)
        {
            oriLocalScale = targetResourceBase.transform.localScale;
        }
        else
        {
            targetResourceBase = this.gameObject;

            oriLocalScale = this.gameObject.transform.localScale;
        }
    }

    protected void Start()
    {
    }

    protected void OnDestroy()
    {
    }

    public IEnumerator SpawnTarget(bool isViewHPCont = false)
    {
        yield return null;
    }


    public void DamagedTarget(int point)
    {
        // ResetScale restores the recorded scale rather than dividing, so two hits within 0.1 s
        // (scale 1.1, then 1.21) still end at the original size.
        targetResourceBase.transform.localScale *= damagedTargetRescale;

        Invoke("ResetScale", 0.1f);

        OnDamagedTarget();

        TargetBoardContatiner container = ClientUtil.FindParentsByType<TargetBoardContatiner>(this.transform); 

        if(null != container)
        { 
            container.DamagedPostProcess();
        }
        // The alert blink needs a container above this board that is not marked weak.
        if(null != container && false == container.isWeakTarget)
        {
            StartCoroutine(AlertPointTarget(point));
        }

    }

    private void ResetScale()
    {
        targetResourceBase.transform.localScale = oriLocalScale;
    }

    private IEnumerator AlertPointTarget(int point)
    {
        // The alert needs a MeshRenderer with at least two materials; the second one carries the
        // alert texture.
        if (null == targetResourceBase || null == targetResourceBase.GetComponent<MeshRenderer>() || targetResourceBase.GetComponent<MeshRenderer>().materials.Length < 2)
            yield break;

        float alertTime = 0;
         
        var alertMaterial = targetResourceBase.GetComponent<MeshRenderer>().materials[1];

        // point indexes alertTextures, so it must be below the array length or the alert is
        // skipped.
        if (null != alertMaterial && alertTextures != null && alertTextures.Length > point)
        {
            alertMaterial.SetTexture("_MainTex", alertTextures[point]);
        }
        else
        {
            yield break;
        }


        // Five cycles of 0.2 s with the 255,0,0,255 tint and 0.2 s with the all-zero tint give
        // about two seconds of blinking, after which the tint is cleared.
        while (5 > alertTime)
        {
            alertMaterial.SetColor("_TintColor", UIHelper.ColorPercentFromBinary(255,0,0,255) );
            yield return new WaitForSeconds(0.2f);
            alertMaterial.SetColor("_TintColor", UIHelper.ColorPercentFromBinary(0, 0, 0, 0));

            yield return new WaitForSeconds(0.2f);
            alertTime ++;
        }

        alertMaterial.SetColor("_TintColor", UIHelper.ColorPercentFromBinary(0, 0, 0, 0));
    }
}
