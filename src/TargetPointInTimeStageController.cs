/*
 * Stage that steps through stageTarget_Group in order, moving on each time the player starts
 * reloading.
 */
using UnityEngine;
using System.Collections;

public class TargetPointInTimeStageController : StageControllerBase
{

    bool isChangeNextStep = false;

    /// <summary>
    /// isChangeNextStep makes this true only on the first check of each reload. Three frames in
    /// Reload answer true, false, false, and leaving Reload arms it again.
    /// </summary>
    public override bool CheckNextTarget()
    {


            if (Common.InGmaeManager.mainPlayer.playerState == PlayerActionState.Reload)
            {

                if (false == isChangeNextStep)
                {
                    isChangeNextStep = true;
                    return true;
                }

            }
            else
            {
                isChangeNextStep = false;
            }

        return false;
    }



    public override IEnumerator GoNextTarget()
    {
        StartCoroutine(stageTarget_Group[currentStep].DisappearTargetBoard());

        currentStep++;

        // The end check runs after the step advances and before the wait, so a finished stage
        // spawns nothing more.
        if (CheckEndGame())
        {
            yield break;
        }


        yield return new WaitForSeconds(nextTargetWaitSec); //의도적 Delay
        StartCoroutine(stageTarget_Group[currentStep].SpawnTarget());
    }
}
