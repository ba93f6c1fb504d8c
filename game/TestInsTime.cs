/*
 * Holds static begin and end timestamps for four phases of opening a view: load, instantiate, init
 * and enter. Each duration property subtracts its begin mark from its end mark. OnGUI lists the
 * view name, the raw marks and the durations in red when ifShow is set. The fields are static, so
 * all instances share and show the same values.
 */
using UnityEngine;

public class TestInsTime : MonoBehaviour {
	/// <summary>
	/// 是否显示测试界面
	/// </summary>
	public bool ifShow;

	/// <summary>
	/// 打开的界面名称
	/// </summary>
	public static string ViewName;

	/// <summary>
	/// 读取开始时间
	/// </summary>
	public static float StartAddLoad;

	/// <summary>
	/// 读取结束时间
	/// </summary>
	public static float EndAddLoad;

	/// <summary>
	/// 读取时间
	/// </summary>
	public static float LoadTime{
		// For example, a start of 2.5 and an end of 3.1 give 0.6. If the end was never set it
		// stays 0 and the result is negative.
		get{return EndAddLoad-StartAddLoad;}
	}




	/// <summary>
	/// 初始化开始时间
	/// </summary>
	public static float StartAddInstatntiate;

	/// <summary>
	/// 初始化结束时间
	/// </summary>
	public static float EndAddInstatntiate;

	/// <summary>
	/// 初始化时间
	/// </summary>
	public static float InstatntiateTime{
		get{return EndAddInstatntiate-StartAddInstatntiate;}
	}




	/// <summary>
	/// This pair has no summary but follows the same end-minus-start rule in OnInitTime.
	/// </summary>
	public static float OnInitBegin;
	public static float OnInitEnd;


	public static float OnInitTime{
		get{ return OnInitEnd - OnInitBegin;}
	}





	public static float StartOnEnterBegin;
	/// <summary>
	/// Despite its name, this field is the end mark for the enter phase.
	/// </summary>
	public static float StartOnEnterExit;


	public static float OnEnterTime{
		get{ return StartOnEnterExit - StartOnEnterBegin;}
	}







	void OnGUI(){
		// GUI.color is set before the ifShow check, so it applies on every OnGUI pass.
		GUI.color = UnityEngine.Color.red;
		if (ifShow) {

			GUILayout.Label ("Open view name : "+ViewName);

			GUILayout.Label ("StartAddLoad : "+StartAddLoad );
			GUILayout.Label ("EndAddLoad : "+EndAddLoad );
			GUILayout.Label ("LoadTime : "+LoadTime );

			GUILayout.Label ("StartAddInstatntiate : "+StartAddInstatntiate);
			GUILayout.Label ("EndAddInstatntiate : "+EndAddInstatntiate);
			GUILayout.Label ("InstatntiateTime : "+InstatntiateTime);


			GUILayout.Label ("OnInitBegin : "+OnInitBegin);
			GUILayout.Label ("OnInitEnd : "+OnInitEnd);
			GUILayout.Label ("OnInitTime : "+OnInitTime);

			GUILayout.Label ("StartOnEnterBegin : "+StartOnEnterBegin);
			GUILayout.Label ("StartOnEnterExit : "+StartOnEnterExit);
			GUILayout.Label ("OnEnterTime : "+OnEnterTime);


		}
	}



}
