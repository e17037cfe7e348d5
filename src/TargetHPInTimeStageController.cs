/*
 * Stage whose next target is picked at random from stageTarget_Group; it never requests a step
 * change from CheckNextTarget.
 */
using UnityEngine;
using System.Collections;

public class TargetHPInTimeStageController : StageControllerBase {

    public override bool CheckNextTarget()
    {
        return false;
    }


    public override IEnumerator GoNextTarget()
    {
        StartCoroutine(stageTarget_Group[currentStep].DisappearTargetBoard());

        int nextStep=0;
        // Rerolls until the index differs from the current one, unless there is only one board.
        // With 3 boards and step 1, only 0 or 2 is accepted.
        do
        {
            nextStep = UnityEngine.Random.Range(0, stageTarget_Group.Length);
        } while (currentStep == nextStep && stageTarget_Group.Length > 1);

        currentStep = nextStep;
        

        if (CheckEndGame())
        {
            yield break;
        }


        yield return new WaitForSeconds(nextTargetWaitSec); //의도적 Delay

        StartCoroutine(stageTarget_Group[currentStep].SpawnTarget());
    }
}
