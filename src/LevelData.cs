/*
 * A serializable per-level record holding three index arrays and a remainingLetter count.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
class LevelData
{
	public int[] indexJawabanReveal;
	public int[] indexHurufDelete;
	public int[] indexSisaJawabanReveal;
	public int remainingLetter;
}
