/*
 * Hides a Spine SkeletonAnimation's renderer whenever its world position leaves a rectangle.
 * HScreenSize holds the minimum and maximum x, and VScreenSize the minimum and maximum y. Start
 * caches the component and runs a first check; LateUpdate repeats the same check every frame.
 */
using UnityEngine;

public class GameSpineAnimVisible : MonoBehaviour {
	public Vector2	HScreenSize;
	public Vector2	VScreenSize;
	
	private SkeletonAnimation	m_SpineAnim;
	
	private void InitSprite()
	{
		m_SpineAnim = this.GetComponent<SkeletonAnimation>();
		// Without a SkeletonAnimation on this object, the cached field stays null and nothing is
		// ever toggled.
		if( m_SpineAnim != null)
		{
			// 当前的动画是否在我的显示屏中
			if( m_SpineAnim.transform.position.x < HScreenSize.x ||
				m_SpineAnim.transform.position.x > HScreenSize.y ||
				m_SpineAnim.transform.position.y < VScreenSize.x ||
				m_SpineAnim.transform.position.y > VScreenSize.y )

			{
				// 隐藏
				m_SpineAnim.renderer.enabled = false ;
			}else
			{
				// 显示
				m_SpineAnim.renderer.enabled = true ;
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {
		InitSprite();
	}
	void LateUpdate()
	{
	
		
		if( m_SpineAnim != null)
		{
			// 当前的动画是否在我的显示屏中
			if( m_SpineAnim.transform.position.x < HScreenSize.x ||
				m_SpineAnim.transform.position.x > HScreenSize.y ||
				m_SpineAnim.transform.position.y < VScreenSize.x ||
				m_SpineAnim.transform.position.y > VScreenSize.y )

			{
				// 隐藏
				m_SpineAnim.renderer.enabled = false ;
			}else
			{
				// 显示
				m_SpineAnim.renderer.enabled = true ;
			}
		}
	}
	
}
