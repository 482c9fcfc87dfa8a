/*
 * Drives the editor's player ball. Init finds the player's child objects under BGEditorDriver's
 * follow object and the main camera, sizes them from a score, and attaches a BGEditorFollowMove
 * that receives target points. Joystick input arrives through OnPressDown, Ondrag and OnPressUp,
 * which turn a stick offset into a power and a world point ahead of the player and hand that point
 * to DoMove. ChangeScale ties the score to object size and camera orthographic size, and UpdateCam
 * keeps the camera over the player. Init must run before the other methods, because they use the
 * objects it finds.
 */
using UnityEngine;
using System;

public class BGEditorControll
{

	public int currScore = 10;

	private float sendMoveTimeOffset = 0.05f;

	/// <summary>
	/// PushDown 小于这个值则视为最大速度
	/// </summary>
	private float pressDeltaTimeForMaxPower = 0.2f;
	private float MagnitudePercentForMaxPower = 0.7f;//移动幅度大于这个值视为最大速度

	/// <summary>
	/// Created lazily on first access of Instance; this is a plain class, not a component.
	/// </summary>
	private static BGEditorControll _instance;
	public static BGEditorControll Instance{
		get{
			if (_instance == null) {
				_instance = new BGEditorControll();	
			}
			return _instance;
		}
	}
	#region 大球追尾系统
	public GameObject playerObj;
	private GameObject m_collision;
	private GameObject m_dir;
	private GameObject m_model;
	private GameObject m_arrow;

	public BGEditorFollowMove m_follow;
	private GameObject mainCam;
	public float scale = 0;

	public Vector3 m_pos;

	public float camSize;

	public void Init()
	{
		playerObj 	= BGEditorDriver.Instance.hero_followObject.transform.FindChild ("Player").gameObject;
		m_collision = BGEditorDriver.Instance.hero_followObject.transform.FindChild ("Player/Collision").gameObject;
		m_dir 		= BGEditorDriver.Instance.hero_followObject.transform.FindChild ("Player/Dir").gameObject;
		m_model 	= BGEditorDriver.Instance.hero_followObject.transform.FindChild ("Player/Dir/Model").gameObject;
		m_arrow = BGEditorDriver.Instance.hero_followObject.transform.FindChild ("Player/Arrow").gameObject;
		mainCam = GameObject.Find ("Main Camera");
		// ChangeScale uses playerObj, m_collision, m_model, m_arrow and mainCam, so it can run
		// only after all the lookups above.
		ChangeScale (currScore);

		SetFollowMove ();
	}

	public void SetFollowMove()
	{
		m_follow = playerObj.AddComponent<BGEditorFollowMove> ();
		m_follow.splitRotType = 2;
		m_follow.arrowTarget = m_arrow.transform;
		m_follow.arrowSpeed = 7;
		m_follow.dirTarget = this.m_dir.transform;
		m_follow.acceptData = true;

		m_follow.SetRangeObj (m_collision.transform);
	}

	public void UpdateCam()
	{
		if (playerObj) {
			m_pos = playerObj.transform.position;
			// Only x and z follow the player; the camera keeps its own height.
			mainCam.transform.position = new Vector3 (m_pos.x,mainCam.transform.position.y, m_pos.z);
		}
	}

	public void ChangeScale(int _score)
	{
		scale = GetScale (_score);
		currScore = _score;
		// Dividing by 1.99 undoes the factor in GetScale: a score of 10 gives a scale of about
		// 0.97, so each local scale is about 0.49.
		m_collision.transform.localScale = new Vector3 (scale/1.99f, scale/1.99f, scale/1.99f);
		m_model.transform.localScale = new Vector3 (scale/1.99f, scale/1.99f, scale/1.99f);
		m_arrow.transform.localScale = new Vector3 (scale/1.99f, scale/1.99f, scale/1.99f);

		SetCamSize (scale);
	}

	private void SetCamSize(float _scale )
	{
		float x_add = playerObj.transform.position.x + _scale;
		float x_delete = playerObj.transform.position.x - _scale;
		float z_add = playerObj.transform.position.z + _scale;
		float z_delete = playerObj.transform.position.z - _scale;

		// Both widths always come out as 2 × _scale, whatever the player's position.
		float x_width = x_add - x_delete;
		float z_width = z_add - z_delete;

		float lastCamSize = Convert.ToSingle (
			LuaScriptMgr.Instance.CallLuaFunction ("FormulaMgr.GetCameraOrthographicSize",x_width,z_width,_scale,false)[0]);

		if (lastCamSize != camSize) {
			if (lastCamSize > camSize) {
				// The factor (0.3 + deltaTime) / 0.3 is at least 1 and Mathf.Lerp clamps it, so
				// the size lands directly on lastCamSize; the factor in the shrinking branch is
				// also at least 1.
				mainCam.GetComponent<Camera> ().orthographicSize = Mathf.Lerp (

					camSize,lastCamSize,(0.3f+Time.deltaTime)/0.3f);	

			} else {
				mainCam.GetComponent<Camera> ().orthographicSize = Mathf.Lerp (
					camSize,lastCamSize,
					(0.3f+Time.deltaTime/3f)/0.3f);	
			}
			camSize = lastCamSize;					
		}


	}

	private float GetScale(int _score)
	{
		// Takes the square root of score/(2π), adds 0.2, divides by 3 and multiplies by 1.99. A
		// score of 10 gives sqrt(1.59) ≈ 1.26, then 1.46 / 3 × 1.99 ≈ 0.97.
		return (Mathf.Pow (_score / Mathf.PI / 2, 0.5f)+0.2f)/3*1.99f;
	}
	#endregion

	public Vector3 targetPos;

	private Vector3 m_moveDir;
	private float m_lastPower;
	/// <summary>
	/// 拖动滑块时
	/// 发送位置和朝向
	/// </summary>
	/// <param name="dir">摇杆偏移值[-1,1,][-1,1]</param>
	public void Ondrag(Vector3 dir)
	{
		m_moveDir = dir;

		// Power is full when the drag comes within 0.2 s of a press, or when the stick's xz length
		// is at least 0.7. Otherwise power is that length, so (0.3, 0, 0.4) gives 0.5.
		if (m_pressDownTime>0 && Time.realtimeSinceStartup - m_pressDownTime <= pressDeltaTimeForMaxPower
			|| Mathf.Sqrt(m_moveDir.x*m_moveDir.x+m_moveDir.z*m_moveDir.z ) >= MagnitudePercentForMaxPower) {			
			m_lastPower = 1;
		} else {
			m_lastPower = Mathf.Sqrt(m_moveDir.x*m_moveDir.x+m_moveDir.z*m_moveDir.z );
		}
		targetPos = GetNextPos (m_moveDir,m_lastPower);		

		if (m_follow) {
			m_follow.DoMove (targetPos);
		}
	}
	public float m_pressDownTime;
	public void OnPressDown()
	{
		m_pressDownTime = Time.realtimeSinceStartup;
	}
	public void OnPressUp()
	{
		// Zero means no press is active, and the first test in Ondrag depends on that.
		m_pressDownTime = 0;
	}

	public void OnClick()
	{
		// Uses m_follow, so Init must have run first.
		m_follow.Reset ();
	}

	/// <summary>
	/// 根据移动距离以及角度获取下一个追尾的点
	/// </summary>
	/// <returns></returns>
	/// <param name="dir">Dir.</param>
	/// <param name="power">Power.</param>
	private Vector3 GetNextPos(Vector3 dir,float power)
	{
		// Gives the angle from +x in radians, negated when dir points toward -z, so cos and sin
		// below recover the direction.
		float angle = Vector3.Angle (Vector3.right, dir) * Mathf.PI / 180;
		if(dir.z<0)
			angle = -angle;

		float lineDistance = 0f;

		// With zero power, the player's current position is returned and also stored in targetPos.
		if (power == 0) {
			targetPos = playerObj.transform.position;
			return targetPos;
		}

		// Reach shrinks as the ball grows, and the first two ranges share one formula. A scale of
		// 0.97 gives (0.621 − 0.0388) × 10 ≈ 5.82.
		if( scale<= 6 ){
			lineDistance = ( 0.621f - scale*0.04f)*10f;  
		}else if ( scale> 6 && scale <=10 ) {
			lineDistance = ( 0.621f - scale*0.04f)*10f;  
		}else if ( scale> 10 && scale <=20 ) {
			lineDistance = ( 0.321f - scale*0.01f)*10f;  
		}else if( scale> 20 ){
			lineDistance = ( 0.141f - scale*0.001f)*10f;  
		}


		// With power 0.5 and dir along +x at scale 0.97, the offset is about (2.91, 0, 0), which
		// is then added to the player's position.
		targetPos.x = (float)lineDistance*Mathf.Cos(angle)*power;
		targetPos.y = 0;
		targetPos.z = (float)lineDistance*Mathf.Sin(angle)*power;

		targetPos = targetPos+ playerObj.transform.position;

		return targetPos;
	}
}
