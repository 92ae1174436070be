/*
 * Start binds the close, OK and head buttons and names each head button's sprite by its index.
 * InitStart then selects the player's current head and moves selectFlag onto it. A tap only
 * changes selectIndex and the flag; OK writes the choice to GlobalGameDate.PlayerHead and saves
 * it, but only when it changed. Close runs once and destroys the picker at the end of the frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The avatar picker. Each head button shows "GameSet_Head" plus its index; a tap selects it and
/// OK keeps it as the player's head. Closing sends ResetSetting to backform (the screen that
/// opened the picker, which shows the head again) and turns its buttons back on.
/// </summary>
public class GameSettingHead : MonoBehaviour
{
    public UIEventListener buttonClose;
    public UIEventListener buttonOK;
    public UIEventListener[] headButtons;
    public GameObject selectFlag;

    public GameObject backform;

    private GameGUIControler gameGUIControler;
    private int selectIndex;
    private bool isClosing;

    void Start()
    {
        gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        if (buttonClose != null)
            buttonClose.onClick = CloseOnClick;
        if (buttonOK != null)
            buttonOK.onClick = OKOnClick;
        // headButtons must be set in the scene, because its Length is read with no null check.
        for (int i = 0; i < headButtons.Length; i++)
        {
            headButtons[i].onClick = HeadOnClick;
            UISprite sprite = headButtons[i].GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = "GameSet_Head" + i;
        }
        InitStart();
    }

    public void InitStart()
    {
        isClosing = false;
        selectIndex = GlobalGameDate.PlayerHead;
        // A stored head outside the buttons, such as -1 or 6 with six buttons, falls back to 0.
        if (selectIndex < 0 || selectIndex >= headButtons.Length)
            selectIndex = 0;
        ShowSelect();
        if (gameGUIControler != null)
            gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSilver);
    }

    void ShowSelect()
    {
        // With no head buttons selectIndex is 0, which fails the length check, so the flag stays
        // where it is.
        if (selectFlag != null && selectIndex < headButtons.Length)
        {
            selectFlag.transform.position = headButtons[selectIndex].transform.position;
        }
    }

    public int GetSelectIndex()
    {
        return selectIndex;
    }

    void HeadOnClick(GameObject obj)
    {
        // A click from an object that is not in the array leaves the selection as it was.
        for (int i = 0; i < headButtons.Length; i++)
        {
            if (headButtons[i].gameObject == obj)
            {
                selectIndex = i;
                break;
            }
        }
        ShowSelect();
    }

    void OKOnClick(GameObject obj)
    {
        if (GlobalGameDate.PlayerHead != selectIndex)
        {
            GlobalGameDate.PlayerHead = selectIndex;
            GlobalGameDate.SavePlayer();
        }
        Close(null);
    }

    void CloseOnClick(GameObject obj)
    {
        Close(null);
    }

    public void Close(GameObject obj)
    {
        if (isClosing)
            return;
        isClosing = true;
        StartCoroutine(CloseGameObject());
        if (backform != null)
        {
            CTools.SetButtonCanOnClick(backform, true);
            // DontRequireReceiver lets backform have no ResetSetting without raising an error.
            backform.SendMessage("ResetSetting", SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            // With no close button, Escape and Home always close the picker.
            if (buttonClose == null || CTools.GetCanOnClick(buttonClose))
                Close(null);
        }
    }
}
