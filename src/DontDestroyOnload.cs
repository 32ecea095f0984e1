using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DontDestroyOnload : MonoBehaviour {
	public static DontDestroyOnload instance = null;			
	public UnityEngine.UI.Text FPSText;

	// Use this for initialization
	void Awake(){
		// Keeps one persistent instance; later copies destroy themselves.
		if(instance == null)
			instance = this;		
		else {
			Destroy(gameObject);
		}
		DontDestroyOnLoad (gameObject);
		// targetFrameRate is ignored while VSync is on.
		QualitySettings.vSyncCount = 0;  // VSync must be disabled
		Application.targetFrameRate = 60;
	}
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
	public void setLog(string s){
		// Needs a live object named "Turn1111" with a Text component.
		UnityEngine.GameObject.Find("Turn1111").GetComponent<UnityEngine.UI.Text>().text += "\n"+s;
	}
}
