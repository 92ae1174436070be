/*
 * Shows an integer as a row of sprites, one digit per sprite named spritePrefix plus that digit,
 * centred around x = 0 with fixed spacing. SetSlowAdd queues an increase that Update applies in
 * steps every 0.05 seconds, redrawing after each step.
 */
using UnityEngine;
public class UINumberShow : MonoBehaviour
{
	public string spritePrefix;
	public UISprite[] sprites;
	public int number;
	public int digitCount;
	public float space = 30f;
	private float timer;
	private int stepCount = 20;
	private bool isSlowAdding;
	private int pendingAdd;
	private int addStep;
	private void InitOnStart()
	{
		Init();
	}
	public void Init()
	{
		string text = number.ToString();
		if(digitCount > 0)
		{
			text = CTools.getNumString(text, digitCount);
		}
		for(int i = 0; i < sprites.Length; i++)
		{
			if(i < text.Length)
			{
				sprites[i].gameObject.SetActive(true);
				sprites[i].spriteName = spritePrefix + text.Substring(i, 1);
			}
			else
			{
				sprites[i].gameObject.SetActive(false);
			}
		}
		UpdateNumberPosition(Mathf.Min(text.Length, sprites.Length), space);
	}
	public void UpdateNumberPosition(int numberLen, float sapce)
	{
		int num = 0;
		float num2 = 0f;
		// Centres the row: with 3 digits and space 30, the digits sit at -30, 0 and 30.
		num2 = -sapce * (numberLen - 1) / 2f;
		for(int i = 0; i < numberLen; i++)
		{
			sprites[i].transform.localPosition = CTools.getVector3(num2 + sapce * num, 0f, sprites[i].transform.localPosition.z);
			num++;
		}
	}
	public void SetSlowAdd(int add)
	{
		if(add > 0)
		{
			isSlowAdding = true;
			pendingAdd += add;
			// Splits the whole pending amount into about stepCount steps. For example, 45 pending
			// gives 2 per step, and any amount under 20 steps by 1.
			addStep = pendingAdd / stepCount;
			if(addStep <= 0)
			{
				addStep = 1;
			}
		}
	}
	public int GetNum()
	{
		return number + pendingAdd;
	}
	private void UpdateSlowAdd()
	{
		if(!isSlowAdding || pendingAdd <= 0)
		{
			return;
		}
		timer -= Time.deltaTime;
		if(!(timer <= 0f))
		{
			return;
		}
		timer = 0.05f;
		// When less than one step remains, the rest is added at once and slow adding stops.
		if(pendingAdd - addStep < 0)
		{
			number += pendingAdd;
			pendingAdd = 0;
			timer = 0f;
			isSlowAdding = false;
		}
		else
		{
			pendingAdd -= addStep;
			number += addStep;
		}
		Init();
	}
	public void SetVisible(bool isvisible)
	{
		for(int i = 0; i < sprites.Length; i++)
		{
			sprites[i].gameObject.SetActive(isvisible);
		}
	}
	private void Start()
	{
		InitOnStart();
	}
	private void Update()
	{
		UpdateSlowAdd();
	}
}
