/*
 * Runs one level's session. It counts down the time limit, watches the car controller for crash
 * and clear flags, and draws the HUD, the pause menu and the end-of-level panel with Unity's
 * immediate-mode GUI. Awake finds the car and camera components by object name, loads the
 * unlocked-level array through PlayerPrefx and resizes it to toplamBolumSayisi. Update moves the
 * session into one of three end states, and each of them stops the clock. OnGUI reads those flags
 * to show the finish panel and, on clear, saves the array. Pausing sets Time.timeScale to 0, which
 * freezes the countdown because it subtracts Time.deltaTime.
 */
using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour
{
	
	bool restartLevel;
	bool nextLevel;
	bool setTimer;
	float timer;
	/// <summary>
	/// While setTimer is on, timer climbs to this value in seconds and then wraps back to 0.
	/// </summary>
	float timerDelay = 0.5f;
	
	bool runTimer =true;

	bool clear;
	bool crashed;
	bool outOfTime;

	int min;
	int sec;


	public GUISkin mySkin;
	public float timeLeft;
	[HideInInspector]public bool carParked;
	public bool ispaused;


	CarControl m_CarControl;
    CarSound m_carSound;

	CamSmoothFollow m_Camera_1;
    //Camera 2
	CamSmoothFollow_2 m_Camera_2;
	// Camera 3
	CamSmoothFollow_3 m_Camera_3;
	
	/// <summary>
	/// This is the length that Awake forces the stored unlock array to, and the finish panel
	/// indexes into it.
	/// </summary>
	public int toplamBolumSayisi=21;
	
	bool[] unLockBolum;
	PlayerPrefx playerPrefX;


	//variables
	public GUIStyle buttonStyle;

	public Texture texturePause;
	public Texture textureMenu;
	public Texture textureResume;
	public Texture textureRepeat;
	public Texture textureNextGame;
	public Texture textureCameraChange;
	
	public string text;
	public string tooltip;


	bool showFinishPage;
	string title1;

    public virtual  void Awake() 
	{
		// The lookups need scene objects named exactly "SportCoupe" and "Camera" that carry these
		// components, or later member access fails.
		m_CarControl=GameObject.Find("SportCoupe").GetComponent<CarControl>();
		m_carSound=GameObject.Find("SportCoupe").GetComponent<CarSound>();

		m_Camera_1=GameObject.Find("Camera").GetComponent<CamSmoothFollow>();
        m_Camera_2=GameObject.Find("Camera").GetComponent<CamSmoothFollow_2>();
        m_Camera_3=GameObject.Find("Camera").GetComponent<CamSmoothFollow_3>();
		
		unLockBolum= PlayerPrefx.GetBoolArray("unLockLevel",false, toplamBolumSayisi);

		Debug.LogError("PlayerPrefs okunan açık bölüm sayısı: "+unLockBolum.Length+" --Toplam Bölüm SAyısı: "+toplamBolumSayisi);


		// Reconciles the stored length with toplamBolumSayisi. With a total of 21, a stored length
		// of 25 keeps the first 21 entries and a stored length of 15 is padded with false up to
		// 21. Every branch leaves entry 0 unlocked. The equal-length branch writes back only when
		// entry 0 was false.
		if(unLockBolum.Length == toplamBolumSayisi)
		{
		   if (unLockBolum[0] == false)
		   {
			   unLockBolum[0] = true;
			   PlayerPrefx.SetBoolArray("unLockLevel",unLockBolum);
		   }
		  
		}
		else if(unLockBolum.Length > toplamBolumSayisi)
		{
		  

		  bool[] x = new bool[toplamBolumSayisi] ;


		  for(var j=0;j<toplamBolumSayisi;j++)
		  {
			  x[j]=unLockBolum[j];
		  }

		  x[0] = true;
		  PlayerPrefx.SetBoolArray("unLockLevel",x);
		  unLockBolum = x;
		}
		else if(unLockBolum.Length < toplamBolumSayisi )
		{
			bool[] y= new bool[toplamBolumSayisi] ;

			for(var k=0;k<toplamBolumSayisi;k++)
			{
			   y[k]=false;
			}

			for(var i=0;i<unLockBolum.Length;i++)
			{
			   y[i]=unLockBolum[i];
			}

			y[0] = true;
			PlayerPrefx.SetBoolArray("unLockLevel",y);
			unLockBolum = y;
		}
	}

    public virtual  void Start() 
	{
	 
	  Debug.LogError("Bolum adı:"+Application.loadedLevelName);

	  Screen.sleepTimeout =SleepTimeout.NeverSleep;
	}
	 
    public virtual  void Update() 
	{
	    // Minutes and seconds are taken before this frame's decrement. For example, timeLeft 75.4
	    // gives min 1 and sec 15, which FormatTime shows as "01:15".
	    min = (int)(timeLeft / 60);	
		sec = (int)(timeLeft % 60);

		if(runTimer)
		{
			if(timeLeft>0)
				timeLeft -= Time.deltaTime;
			else
			{
				timeLeft=0;
				OutOfTime();
			}
				
		}
		
		if(setTimer)
		{
			if(timer < timerDelay)
				timer += Time.deltaTime;
			else
			{
				timer=0;
			}
		}

		// These flags are polled on every frame, so Crashed or NextLevel is called again each
		// frame while the flag stays set. Each call reassigns the same fields.
		if(m_CarControl.crashed)
		{
			Crashed();
		}

		if(m_CarControl.isclear)
		{
			NextLevel();
		}
	}

    /// <summary>
    /// Each end state stops the countdown and records the panel title. Only this one also notifies
    /// the car controller.
    /// </summary>
    public virtual  void OutOfTime() 
	{
		outOfTime=true;
		setTimer=true;
		restartLevel=true;
		runTimer=false;	
		m_CarControl.OutOfTime();
		title1="OutOfTime";
	}

    public virtual  void Crashed() 
	{
		crashed=true;
		setTimer=true;
		restartLevel=true;
		runTimer=false;	
		title1="Crashed";
	}

    public virtual  void NextLevel() 
	{
		nextLevel=true;
		setTimer=true;
		runTimer=false;
		carParked=true;	
		title1="Clear";
	}

    public virtual  void RestartLevel() 
	{
		// Reloads the current scene by index, which resets every field in this component.
		Application.LoadLevel(Application.loadedLevel);
	}

    public virtual  void LoadNewLevel() 
	{
	}

    public virtual  void OnGUI () 
	{  

		string t= FormatTime();
		int screenwith= Screen.width;
		int screenheight= Screen.height;
		// The font scales with screen width. A screen 1800 wide gives 100.
		buttonStyle.fontSize = screenwith/18;
		
		Color backcolor= GUI.backgroundColor;	
		
		GUI.backgroundColor=Color.white;
		if(ispaused)
		{
			GUI.skin.label.fontSize = GUI.skin.box.fontSize = Screen.width/18;
			int w=screenwith/3;
			// The panel is a third of the width and half of the height, centred. On 1800x1000 it
			// is 600x500 at (600,250). The three buttons are squares w/5 wide at x = w/10, 2w/5
			// and 7w/10.
			int h=screenheight/2;
			int x = (screenwith-w)/2;
	        int y = (screenheight-h)/2;	
	        
			buttonStyle.fontSize = screenwith/18;	
			
			GUI.Label(new Rect(10,10,Screen.width/4,Screen.height/6),Application.loadedLevelName);
				
			GUI.skin.label.fontSize = GUI.skin.box.fontSize = Screen.width/18;
			
			GUI.BeginGroup (new Rect (x, y, w, h));
			GUI.Box(new Rect(0,0,w,h), "PAUSE");
			GUI.Label(new Rect(w/4,h*2/5,w/2,h/6),t,buttonStyle);
			
			
						
				if(GUI.Button(new Rect(w/10,h*3/5,w/5,w/5),new GUIContent(text,textureMenu,tooltip)))
				{
	            		// The time scale is restored before leaving, because the pause set it to
	            		// 0.
	            		Time.timeScale=1;
	            		ispaused=false;
						m_carSound.active=true;
	            		Application.LoadLevel(0);
            	}

            	
								
				if(GUI.Button(new Rect(w/5+w/5,h*3/5,w/5,w/5),new GUIContent(text, textureResume, tooltip)))
				{
					Time.timeScale=1;
	            		ispaused=false;
						m_carSound.active=true;	
            	}
		
				
				if(GUI.Button(new Rect(w*3/10+w*2/5,h*3/5,w/5,w/5),new GUIContent(text,textureRepeat,tooltip)))
				{
					Time.timeScale=1;
						ispaused=false;
						m_carSound.active=true;
						RestartLevel();
            	}

        	GUI.EndGroup ();
		}
		else{
			int w=Screen.height/5;
			int h=Screen.height/5;			
			int x= Screen.width-w;	
			int y= 5;	

			if(showFinishPage==false)
			{
				if(GUI.Button(new Rect(x,y,w,h),new GUIContent(text,texturePause,tooltip)))
				{
	            		ispaused=true;	
						m_carSound.active=false;	
	            		// With a time scale of 0, Time.deltaTime is 0, so Update stops the
	            		// countdown until Resume sets it back to 1.
	            		Time.timeScale=0;
	            }
		
				//time label
				GUI.Label(new Rect(Screen.width*3/8,10,Screen.width/4,Screen.height/6),t,buttonStyle);

				 // Projects the rigidbody velocity onto the car's forward and right axes. The
				 // speed therefore ignores motion along its up axis. It is multiplied by 3.6 and
				 // truncated before display.
				 Vector2 localVelocity = new Vector2(Vector3.Dot (m_CarControl.rigidbody.velocity,m_CarControl.transform.forward),Vector3.Dot (m_CarControl.rigidbody.velocity,m_CarControl.transform.right)) ;
			
			     float speed = localVelocity.magnitude;

			    GUI.Label(new Rect(10,10,Screen.width/4,Screen.height/6),((int)(speed*3.6f)).ToString()+"  Mph",buttonStyle);
			
			 if(GUI.Button(new Rect(10,Screen.height/6,w,h),new GUIContent("",textureCameraChange,tooltip)))
            {
            		//camera one open
            		if(m_Camera_1.enabled)
            		{
            			m_Camera_1.enabled=false;
            			m_Camera_2.enabled=true;	
        				m_Camera_3.enabled=false;
            		}
            		 //camera two open
					else if(m_Camera_2.enabled)
            		{
            			m_Camera_1.enabled=false;
            			m_Camera_2.enabled=false;	
        				m_Camera_3.enabled=true;
            		}
					else if(m_Camera_3.enabled)
            		{
						m_Camera_1.enabled=true;
            			m_Camera_2.enabled=false;	
        				m_Camera_3.enabled=false;
            		}
            }
			}


			//show finish page
			if(nextLevel && showFinishPage==false )
			{
				// Clear is checked first, then crashed, then out of time, so clear wins when
				// several flags are set. The title set here replaces the one written by the
				// end-state method.
				title1="Clear";
				showFinishPage =true;
			}
			
			
			else if(crashed && showFinishPage==false )
			{
				title1="crashed";
				showFinishPage =true;
			}

			else if(outOfTime && showFinishPage==false)
			{
				title1="outOfTime";
				showFinishPage =true;
			}

			if(showFinishPage)
			{
				// The scene name must contain '_' followed by an integer, and that integer must be
				// below the unlock array's length. Otherwise Parse or the indexing throws. A scene
				// ending in "_3" selects entry 3.
				string[] splitArray = Application.loadedLevelName.Split('_');
				
				int bolum =int.Parse(splitArray[1]);
				
				Debug.LogError("crashed->" + crashed);
				Debug.LogError("ouT->" + outOfTime);
				Debug.LogError("clear->" + nextLevel);

				if(nextLevel)
				{
					if(unLockBolum[bolum]==false)
					{
						unLockBolum[bolum] = true;
					}

					// This runs on every GUI pass while the panel is shown after a clear, so the
					// array is written repeatedly.
					PlayerPrefx.SetBoolArray("unLockLevel",unLockBolum);
				}

				GUI.skin.label.fontSize = GUI.skin.box.fontSize = Screen.width/18;
			
			
				int pageW=screenwith/3;
				int pageH=screenheight/2;
				int pageX = (screenwith-pageW)/2;
	        	int pageY = (screenheight-pageH)/2;	
	        
				buttonStyle.fontSize = screenwith/25;	
			
			
				GUI.BeginGroup (new Rect (pageX, pageY, pageW, pageH));
				GUI.Box(new Rect(0,0,pageW,pageH), title1);
				GUI.Label(new Rect(pageW/4,pageH*2/5,pageW/2,pageH/6),t,buttonStyle);
			
			
						
				if(GUI.Button(new Rect(pageW/10,pageH*3/5,pageW/5,pageW/5),new GUIContent(text,textureMenu,tooltip)))
				{
	            		Application.LoadLevel(0);
            	}

            	
			
							
				if(GUI.Button(new Rect(pageW/5+pageW/5,pageH*3/5,pageW/5,pageW/5),new GUIContent(text,textureRepeat,tooltip)))
				{
					
						ispaused=false;
						m_carSound.active=true;
						RestartLevel();
            		}
		
				
				if(GUI.Button(new Rect(pageW*3/10+pageW*2/5,pageH*3/5,pageW/5,pageW/5),new GUIContent(text,textureNextGame,tooltip)))
				{

						ispaused=false;
						m_carSound.active=true;

						// Sets a PlayerPrefx flag under "menuCameraList" before loading the scene
						// named "menu".
						PlayerPrefx.SetBool("menuCameraList",true);
            			Application.LoadLevel("menu");
            	}
				GUI.EndGroup ();
			}

			
		}
	}

    public virtual  string FormatTime() 
	{
		string ms=null;
		
		// Each part is zero-padded to two digits, so min 3 and sec 7 give "03:07". Values of 100
		// or more print in full.
		if (min<10)	
			ms="0"+ min +":";
		else
			ms=min +":";
		
		if (sec<10)
			ms+="0"+sec;
		else
			ms+=sec;

		return ms;
	}
	
}
