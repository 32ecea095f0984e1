using System.Collections;
using UnityEngine;

/// <summary>
/// Background loops, sound effects and vibration, and the three settings that silence them: sound
/// (the loops), music (the effects) and vibration, kept in save keys 23 to 25 as 1 when off. It
/// sits on the DontDestroyOnload object.
/// </summary>
public class SoundController : MonoBehaviour {
	public static SoundController instance;
	public enum TypeSound { buyKickerMusic = 13, DailyDealMusic = 14 }
	/// <summary>Background loop of each scene: 0 menu, 1 match.</summary>
	public AudioSource[] sounds;
	public AudioSource music;
	/// <summary>Sound effects by index.</summary>
	public AudioClip[] musics;
	int soundPlaying;

	void Awake(){
		if (instance == null) {
			instance = this;
		}
	}
	public void turnOnSound(int i){
		soundPlaying = i;
		if (isOn(23)) {
			sounds[i].Play();
		}
	}
	public void turnOffSound(int i){
		sounds[i].Stop();
	}
	public void turnOnMusic(int i){
		if (isOn(24)) {
			music.PlayOneShot(musics[i]);
		}
	}
	public void turnOnMusic(int i, float f){
		StartCoroutine(delayMusic(i, f));
	}
	IEnumerator delayMusic(int i, float f){
		yield return new WaitForSeconds(f);
		turnOnMusic(i);
	}
	public void Vibrate(long l){
		if (isOn(25)) {
			Handheld.Vibrate();
		}
	}
	public void setSound(GameObject g){
		setToggle(23, g);
		if (isOn(23)) {
			sounds[soundPlaying].Play();
		}
		else {
			foreach (AudioSource s in sounds) {
				s.Stop();
			}
		}
	}
	public void setMusic(GameObject g){
		setToggle(24, g);
	}
	public void setVibration(GameObject g){
		setToggle(25, g);
	}
	/// <summary>
	/// The setting panel's children 0, 1 and 2 are the sound, music and vibration toggles.
	/// </summary>
	public void loadSettingPanel(){
		Transform t = UIController.instance.settingPanel.transform;
		for (int i = 0; i < 3; i++) {
			showToggle(23 + i, t.GetChild(i).gameObject);
		}
	}
	bool isOn(int key){
		return SaveGame.instance.getKey(StaticVar.keySaveGame[key], 0) == 0;
	}
	void setToggle(int key, GameObject g){
		SaveGame.instance.setKey(isOn(key) ? 1 : 0, StaticVar.keySaveGame[key]);
		showToggle(key, g);
	}
	/// <summary>
	/// Child 0 of a toggle shows the setting on, child 1 off.
	/// </summary>
	void showToggle(int key, GameObject g){
		g.transform.GetChild(0).gameObject.SetActive(isOn(key));
		g.transform.GetChild(1).gameObject.SetActive(!isOn(key));
	}
}
