/*
 * A coin-reward slot reel. Six fixed coin values are shown in a ring of six Text slots, and a
 * biased random pick is read back through GetCoinVal after a spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SlotMachine : MonoBehaviour {

	[HideInInspector]
	public Text[] arrayTextSlot;
	int[] arraySlot;
	int coinGet;
	int indexSlotSel;
	public AudioClip roll,stop;
	int jumlahSpin;
	// Use this for initialization
	void Awake () {
		arraySlot = new int[6];
		arraySlot[0] = 2;
		arraySlot[1] = 5;
		arraySlot[2] = 7;
		arraySlot[3] = 10;
		arraySlot[4] = 20;
		arraySlot[5] = 50;
		indexSlotSel = 0;
		InitiateSlotText();

	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDisable(){
		indexSlotSel = 0;
		InitiateSlotText();
	}

	/// <summary>
	/// Writes values from indexSlotSel onward into text slots starting at index 3, wrapping both
	/// indexes. For example, indexSlotSel 4 puts 20 in slot 3, 50 in slot 4, 02 in slot 5 and 05 in
	/// slot 0.
	/// </summary>
	public void InitiateSlotText(){
		int indexSlot = indexSlotSel;
		int indexArrText = 3;
		for (int i = 0; i < arraySlot.Length ; i++) {
			if(indexArrText > arraySlot.Length -1){
				indexArrText -= arraySlot.Length;
			}

			if(indexSlot > arraySlot.Length -1){
				indexSlot -= arraySlot.Length;
			}
			arrayTextSlot[indexArrText].text = arraySlot[indexSlot].ToString("00");
			indexSlot++;
			indexArrText++;
		}
	}

	public void RandomSlot(){
		// The first spin of this component picks 10, 20 or 50, and later spins pick 2, 5 or 7.
		// OnDisable does not reset jumlahSpin.
		if(jumlahSpin == 0){
			indexSlotSel = Random.Range(3,6);

		}else{
			indexSlotSel = Random.Range(0,3);
		}
		coinGet = arraySlot[indexSlotSel];
		jumlahSpin ++;
	}
	public void ButtonSpin(){
		StartCoroutine("StartSpinning");
	}

	IEnumerator StartSpinning(){
		RandomSlot();
		yield return new WaitForSeconds(1);
		InitiateSlotText();
	}

	public int GetCoinVal(){
		return coinGet;
	}


	public void SFXRoll(){
		GetComponent<AudioSource>().clip = roll;
		GetComponent<AudioSource>().Play();
	}

	public void SFXStop(){
		GetComponent<AudioSource>().clip = stop;
		GetComponent<AudioSource>().Play();
	}
}
