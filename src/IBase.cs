/*
 * Enums for medals, stage results and star steps, each ending with a Size count.
 */
using UnityEngine;

public enum MedalType {
	BronzeMedal, SilverMedal, GoldMedal, Size
}

public enum StageEndState {
    NotYet, Success, Fail, Size
}

public enum StarStepType {
	Zero, One, Two, Three, Size
}
