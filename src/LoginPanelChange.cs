/*
 * Sets up the login screen and switches between its panels. Start shows the first-login panel,
 * creates the logo particle under the scene, and hands it and diradio to CreatRole and LoginRole,
 * which hide and show them. Update animates diradio's fill amount on a timer. LoadRegisiter swaps
 * to the registration panel, and WriteData saves a download's bytes to a file.
 */
using UnityEngine;
using System.IO;

public class LoginPanelChange : MonoBehaviour {
	public GameObject creatrole;
	public GameObject firsttimelogin;
	public GameObject regist;
	public GameObject selectServer;
	public GameObject scene;
	public GameObject diradio;
	public GameObject logoParti;
	private float timeTemp;
	private bool runAction;
	void Start() {
		firsttimelogin.SetActive (true);
		GameObject logoParticle=Resources.Load ("Perfabs/particleother/logo") as GameObject;
		logoParti = Instantiate (logoParticle) as GameObject;
		// The particle is parented under scene, then scaled by 100 and placed at local (0, 180,
		// -2).
		logoParti.transform.parent=scene.transform;
		logoParti.transform.localScale = new Vector3(100,100,100);
		logoParti.transform.localPosition=new Vector3(0,180,-2);
		
		// The same two objects are passed to both panels, so either panel can hide or restore
		// them.
		creatrole.GetComponent<CreatRole>().dilogo=diradio;
		creatrole.GetComponent<CreatRole>().logopar=logoParti;
		
		firsttimelogin.GetComponent<LoginRole>().logoParti=logoParti;
		firsttimelogin.GetComponent<LoginRole>().diradio=diradio;
	}
	
	void Update(){
		// timeTemp first counts from 0 to 2.5 s, and then runAction starts with timeTemp at -2.
		// Once the run branch reaches -1, after about one second, timeTemp is reset to -2. A value
		// of -2 fails the first condition, so runAction turns straight back on. From then on the
		// fill grows by 2 per second whenever fillAmount is not exactly 1.
		if (timeTemp < 2.5f && timeTemp >= 0 && !runAction) {
			timeTemp += Time.deltaTime;
		}else{
			runAction = true ;
			timeTemp = -2f;
		}

		if(runAction){
			timeTemp += Time.deltaTime;
			
			if(timeTemp>=-1){
				timeTemp=-2f;
				runAction=false;
			}else if(diradio.GetComponent<UIFilledSprite>().fillAmount!=1){
				diradio.GetComponent<UIFilledSprite>().fillAmount+=Time.deltaTime*2;
			}
		}
	}
	void RunLogoFill(){
		
	}
	void LoadRegisiter () {
		// The logo objects are hidden here and handed to UpdateCrRegist, which shows them again on
		// cancel or after a successful registration.
		firsttimelogin.SetActive (false);
		regist.SetActive (true);
		diradio.SetActive(false);
		logoParti.SetActive(false);

		regist.GetComponent<UpdateCrRegist> ().logopar = logoParti;
		regist.GetComponent<UpdateCrRegist> ().dilogo = diradio;
		
	}
	
	public void WriteData(string fileAddress,WWW w){
		
		// FileMode.Create truncates an existing file. The StreamWriter writes no text of its own,
		// and the bytes go straight to its base stream from offset 0.
		FileStream file=new FileStream(fileAddress,FileMode.Create,FileAccess.ReadWrite);
		StreamWriter reader=new StreamWriter(file);
		reader.Flush();
		reader.BaseStream.Seek(0, SeekOrigin.Begin);
		reader.BaseStream.Write(w.bytes,0,w.size);
		reader.Flush();
		reader.Close();
	}
}
