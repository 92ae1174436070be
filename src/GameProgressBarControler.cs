/*
 * Keeps a slider in step with a page index from 0 to TotalIndex and shows or hides the left and
 * right arrows at the ends. Calls from the arrow buttons or SetMoveIndex set a target index and
 * start an eased move; while no move is running, the index is read back from the slider, so
 * dragging it also updates the index and arrows.
 */
using UnityEngine;

//进度条控制
public class GameProgressBarControler : MonoBehaviour
{
	public UISlider			ShowSlider;			//显示滑块
	public int				TotalIndex;			//总个数
	public UIAnimationButton	LeftAnim;
	public UIAnimationButton	RightAnim;
	private int				m_CurIndex;			//当前显示索引
	private int				m_SaveIndex;
	private bool			m_CanChangeValue;	//可以变换滑块值
	
	void InitPage()
	{
		m_SaveIndex = m_CurIndex;
	}
	
	void Start () {
		InitPage();
	}
	
	/// <summary>
	/// Out-of-range values are clamped to 0 or TotalIndex - 1.
	/// </summary>
	public void SetMoveIndex(int moveIndex)	//设置移动到的索引
	{
		if(moveIndex >= TotalIndex)
		{
			moveIndex = TotalIndex - 1;
		}
		else if(moveIndex < 0)
		{
			moveIndex = 0;
		}
		m_CurIndex = moveIndex;
		m_CanChangeValue = true;
	}
	
	public void LeftOnClick()		//向左移动按钮消息
	{
		if(m_CurIndex > 0)
		{
			m_CurIndex --;
			m_CanChangeValue = true;
		}
	}
	
	public void RightOnClick()		//向有移动按钮消息
	{
		if(m_CurIndex < TotalIndex)
		{
			m_CurIndex ++;
			m_CanChangeValue = true;
		}
	}
	
	public void ResetPosition()		//重置
	{
		m_CurIndex = 0;
		m_CanChangeValue = true;
	}
	void Update () {
		if(m_CanChangeValue)
		{
			// Eases a fifth of the remaining distance each frame toward m_CurIndex / TotalIndex;
			// with TotalIndex 4 and index 1 the target is 0.25.
			ShowSlider.value = Mathf.Lerp(ShowSlider.value, (float)m_CurIndex / TotalIndex, 0.2f);
			if(Mathf.Abs(ShowSlider.value - (float)m_CurIndex / TotalIndex) <= 0.001f)
			{
				m_CanChangeValue = false;
				m_SaveIndex = m_CurIndex;
				// Only LeftAnim is null-checked, so RightAnim must be assigned whenever LeftAnim
				// is.
				if(LeftAnim != null)
				{
					if(m_SaveIndex == 0)
					{
						LeftAnim.gameObject.SetActive(false);
						RightAnim.gameObject.SetActive(true);
					}
					else if(m_SaveIndex == TotalIndex)
					{
						LeftAnim.gameObject.SetActive(true);
						RightAnim.gameObject.SetActive(false);						
					}
					else
					{
						LeftAnim.gameObject.SetActive(true);
						RightAnim.gameObject.SetActive(true);						
					}
				}
			}
		}
		else
		{
			// Near the ends the slider snaps the index to 0 or TotalIndex; between them it rounds,
			// so a value of 0.6 with TotalIndex 4 gives 2.4, rounded to 2.
			if(ShowSlider.value <= 0.01f)
			{
				m_SaveIndex = m_CurIndex = 0;
				if(LeftAnim != null)
				{
					LeftAnim.gameObject.SetActive(false);
					RightAnim.gameObject.SetActive(true);
				}
			}
			else if(ShowSlider.value >= 0.99f)
			{
				m_SaveIndex = m_CurIndex = TotalIndex;
				if(LeftAnim != null)
				{
					LeftAnim.gameObject.SetActive(true);
					RightAnim.gameObject.SetActive(false);
				}
			}
			else
			{
				m_SaveIndex = m_CurIndex = Mathf.RoundToInt(TotalIndex * ShowSlider.value);
				if(LeftAnim != null)
				{
					LeftAnim.gameObject.SetActive(true);
					RightAnim.gameObject.SetActive(true);
				}
			}
		}
	}
}
