/*
 * Drives three sets of four UISprite bars (blue, yellow and green) whose widths are fractions of
 * maxLenth. The flush methods set a set's widths and stored values at once. The rise-action
 * methods start a timed tween for one set, which Update advances each frame and commits to the
 * stored values when the time runs out. One tween runs at a time across all three colours, tracked
 * by actionKind with one shared delta array, so a new tween is refused until the last one ends.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class UIProcessManager : MonoBehaviour {
	
	public List<UISprite> blueBar;
	public List<UISprite> yellowBar;
	public List<UISprite> greenBar;

	//从左到右
	private int[] blueProcess;
	private int[] yellowProcess;
	private int[] greenProcess;

	/// <summary>
	/// Width change per bar for the running tween: the target width minus the stored width when the
	/// tween started.
	/// </summary>
	private int[] deltaProcess;

	private float curDeltaTime;
	public UILabel nameLabel;

	private StringBuilder str;

	public float maxLenth = 162f;

	/// <summary>
	/// -1 when idle, 0 for blue, 1 for yellow, 2 for green.
	/// </summary>
	private int actionKind = -1;
	private float deltaTime = 0.2f;

	// Use this for initialization
	void Awake () {
		str = new StringBuilder ();
		blueProcess = new int[4];
		yellowProcess = new int[4];
		greenProcess = new int[4];
		deltaProcess = new int[4];

		actionKind = -1;
	}

	void Start () {
	}

	void Update () {
		updateProcess ();
	}

	public bool isActing(){
		return actionKind != -1;
	}

	/// <summary>
	/// Reuses one StringBuilder, cleared by setting Length to 0, so the label reads "NAME "
	/// followed by s.
	/// </summary>
	public void flushName(string s){
		str.Length = 0;
		str.Append ("NAME ");
		str.Append (s);

		nameLabel.text = str.ToString ();
	}

	/// <summary>
	/// The target is maxLenth times the fraction, truncated, minus the current stored width. Going
	/// from 40 to a fraction of 0.5 gives 81 - 40 = 41. Returns false without any change while any
	/// tween is running.
	/// </summary>
	public bool addBlueBarRiseAction(float deltaProcess1, float deltaProcess2,
	                                 float deltaProcess3, float deltaProcess4, float time){
		if (actionKind != -1)
			return false;
		actionKind = 0;
		curDeltaTime = 0;
		deltaTime = time;

		this.deltaProcess [0] = (int)(maxLenth * deltaProcess1)-blueProcess [0];
		this.deltaProcess [1] = (int)(maxLenth * deltaProcess2)-blueProcess [1];
		this.deltaProcess [2] = (int)(maxLenth * deltaProcess3)-blueProcess [2];
		this.deltaProcess [3] = (int)(maxLenth * deltaProcess4)-blueProcess [3];

		return true;
	}

	public bool addYellowBarRiseAction(float deltaProcess1, float deltaProcess2,
	                                 float deltaProcess3, float deltaProcess4, float time){
		if (actionKind != -1)
			return false;

		actionKind = 1;
		curDeltaTime = 0;
		deltaTime = time;
		
		this.deltaProcess [0] = (int)(maxLenth * deltaProcess1)-yellowProcess[0];
		this.deltaProcess [1] = (int)(maxLenth * deltaProcess2)-yellowProcess[1];
		this.deltaProcess [2] = (int)(maxLenth * deltaProcess3)-yellowProcess[2];
		this.deltaProcess [3] = (int)(maxLenth * deltaProcess4)-yellowProcess[3];
		
		return true;
	}

	public bool addGreenBarRiseAction(float deltaProcess1, float deltaProcess2,
	                                   float deltaProcess3, float deltaProcess4, float time){
		if (actionKind != -1)
			return false;
		
		actionKind = 2;
		curDeltaTime = 0;
		deltaTime = time;
		
		this.deltaProcess [0] = (int)(maxLenth * deltaProcess1)-greenProcess[0];
		this.deltaProcess [1] = (int)(maxLenth * deltaProcess2)-greenProcess[1];
		this.deltaProcess [2] = (int)(maxLenth * deltaProcess3)-greenProcess[2];
		this.deltaProcess [3] = (int)(maxLenth * deltaProcess4)-greenProcess[3];
		
		return true;
	}

	/// <summary>
	/// process runs from 0 to 1 over deltaTime, and Clamp01 makes late frames draw the full delta.
	/// Once curDeltaTime passes deltaTime, the delta is added to the stored values and actionKind
	/// returns to -1, so the stored width matches the last drawn width.
	/// </summary>
	private void updateProcess(){
		if (actionKind == -1)
			return;

		curDeltaTime += Time.deltaTime;
		float process = Mathf.Clamp01(curDeltaTime/deltaTime);

		if (actionKind == 0) {
			updateBlueBar (process);
		} else if (actionKind == 1) {
			updateYellowBar (process);
		}
		else{
			updateGreenBar (process);
		}

		if (curDeltaTime > deltaTime) {
			if (actionKind == 0) {
				setBlueProcessBar ();
			}
			else if(actionKind == 1){
				setYellowProcessBar();
			}
			else{
				setGreenProcessBar();
			}
			actionKind = -1;
		}
	}

	/// <summary>
	/// Width is the start value plus the truncated share of the delta. A start of 40, delta 41 and
	/// process 0.5 give 40 + 20 = 60.
	/// </summary>
	private void updateBlueBar(float process){
		for(int i=0, len=blueProcess.Length; i<len; i++){
			blueBar[i].width = blueProcess[i]+(int)(deltaProcess[i]*process);
		}
	}

	private void updateYellowBar(float process){
		for(int i=0, len=yellowProcess.Length; i<len; i++){
			yellowBar[i].width = yellowProcess[i]+(int)(deltaProcess[i]*process);
		}
	}

	private void updateGreenBar(float process){
		for(int i=0, len=greenProcess.Length; i<len; i++){
			greenBar[i].width = greenProcess[i]+(int)(deltaProcess[i]*process);
		}
	}

	/// <summary>
	/// The commit makes the stored width equal the tween target, so a later tween or flush starts
	/// from it.
	/// </summary>
	private void setBlueProcessBar(){
		for (int i=0, len=blueProcess.Length; i<len; i++) {
			blueProcess[i]+=deltaProcess[i];
		}
	}

	private void setYellowProcessBar(){
		for (int i=0, len=yellowProcess.Length; i<len; i++) {
			yellowProcess[i]+=deltaProcess[i];
		}
	}

	private void setGreenProcessBar(){
		for (int i=0, len=greenProcess.Length; i<len; i++) {
			greenProcess[i]+=deltaProcess[i];
		}
	}
	
	/// <summary>
	/// Sets stored values and widths directly without ending a running tween; a blue tween still
	/// running keeps drawing from these new stored values plus its old delta.
	/// </summary>
	public void flushBlueBar(float process1, float process2, float process3, float process4){
		if (blueBar == null)
			return;

		blueProcess [0] = (int)(maxLenth * process1);
		blueProcess [1] = (int)(maxLenth * process2);
		blueProcess [2] = (int)(maxLenth * process3);
		blueProcess [3] = (int)(maxLenth * process4);

		blueBar [0].width = blueProcess [0];
		blueBar [1].width = blueProcess [1];
		blueBar [2].width = blueProcess [2];
		blueBar [3].width = blueProcess [3];
	}

	public void flushYellowBar(float process1, float process2, float process3, float process4){
		if (yellowBar == null)
			return;
		
		yellowProcess [0] = (int)(maxLenth * process1);
		yellowProcess [1] = (int)(maxLenth * process2);
		yellowProcess [2] = (int)(maxLenth * process3);
		yellowProcess [3] = (int)(maxLenth * process4);
		
		yellowBar [0].width = yellowProcess [0];
		yellowBar [1].width = yellowProcess [1];
		yellowBar [2].width = yellowProcess [2];
		yellowBar [3].width = yellowProcess [3];
	}

	public void flushGreenBar(float process1, float process2, float process3, float process4){
		if (greenBar == null)
			return;
		
		greenProcess [0] = (int)(maxLenth * process1);
		greenProcess [1] = (int)(maxLenth * process2);
		greenProcess [2] = (int)(maxLenth * process3);
		greenProcess [3] = (int)(maxLenth * process4);
		
		greenBar [0].width = greenProcess [0];
		greenBar [1].width = greenProcess [1];
		greenBar [2].width = greenProcess [2];
		greenBar [3].width = greenProcess [3];
	}
}
