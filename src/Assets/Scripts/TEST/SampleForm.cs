/*
 * Keeps the last awakened instance as a static singleton reachable through GetInstance. Its Setup,
 * Opening, Closing, Exit and input methods perform no work.
 */
using UnityEngine;

using TMPro;
using UnityEngine.UI;
using I2.Loc;
using CodeStage.AntiCheat.ObscuredTypes;
using Esprit;
using UnityEngine.SceneManagement;


public class SampleForm: MonoBehaviour
{
	private static SampleForm instance;
	public static SampleForm GetInstance() {
		return instance;
	}
	void Awake () {
		instance = this;
	}

	public void Setup(){

	}

	public void Opening(){

	}
	public void Closing(){
	}
	public void Exit(){
	}

	void dataInput(){
	}

	public void PressExit(){
	}
}
